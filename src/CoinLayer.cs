using UnityEngine;
using UnityEngine.UI;

public class CoinLayer : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        initData();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void initData()
    {
        // Shows the shared coin total; needs a child named num with a Text component.
        this.transform.Find("num").GetComponent<Text>().text = GameData.Instance.Coin.ToString();
    }

    public void addCoin()
    {
        Sound.Instance.PlayEffect("click");
        PanelUtil.showPanel(PanelUtil.panel_ad);
    }
}
