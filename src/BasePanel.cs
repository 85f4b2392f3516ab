/*
 * Shared base for the game's panels: initUI instantiates the coin display prefab as a child, and
 * updateCoin finds that display by the CoinLayer tag to refresh its count.
 */
using UnityEngine;
using UnityEngine.UI;
public class BasePanel : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
   
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void initData()
    {
    }

    public void initUI()
    {
        addCoinLayer();
    }


    public void addCoinLayer()
    {
        GameObject goPanel = (GameObject)Resources.Load("Prefabs/CoinLayer");
        Instantiate(goPanel, this.transform);
    }

    public void updateCoin()
    {
        GameObject.FindGameObjectWithTag("CoinLayer").GetComponent<CoinLayer>().initData();
    }
}
