using UnityEngine;
using UnityEngine.UI;

public class keys : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void keyClick() {
        // The index label, set by initKeyboard, identifies the key; the panel is found by its
        // GamePanel tag.
        string index = this.transform.Find("index").GetComponent<Text>().text;
        GameObject.FindGameObjectWithTag("GamePanel").GetComponent<GamePanel>().keyClick(int.Parse(index));
    }
}
