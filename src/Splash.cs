/*
 * Counts down three one-second ticks from accumulated frame time and then loads the scene at build
 * index 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        timeCount+=Time.deltaTime;
        if (timeCount > 1) {
            // Resetting to zero drops any time over one second.
            timeCount = 0;
            countdown--;
            if (countdown <= 0)
            {
                Debug.Log("goto gamescreen");
                SceneManager.LoadScene(1);
            }
        }
	}

    private Text countdownText;
    private float timeCount;
    private int countdown = 3;
}
