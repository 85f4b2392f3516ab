/*
 * Shows the solved word's details for the current mode and the coins earned in this round, then
 * advances the mode's level index. The advance happens while the panel is built, so both back and
 * next start from the advanced index. curCoin is cleared when either button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultPanel : BasePanel
{
    // Use this for initialization
    void Start()
    {
        initUI();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void initUI()
    {
        base.initUI();

        //display answer values
        if (GameData.Instance.curModel == 0){
            // Mode 0 fills the title, yin, explain and source texts from columns 1 to 4 of the
            // level's row.
            this.transform.Find("bg").Find("title").GetComponent<Text>().text = Data.Instance.Array[GameData.Instance.curLevel][1];
            this.transform.Find("bg").Find("yin").GetComponent<Text>().text = Data.Instance.Array[GameData.Instance.curLevel][2];
            this.transform.Find("bg").Find("explain").GetComponent<Text>().text = Data.Instance.Array[GameData.Instance.curLevel][3];
            this.transform.Find("bg").Find("source").GetComponent<Text>().text = Data.Instance.Array[GameData.Instance.curLevel][4];
        }else if (GameData.Instance.curModel == 1)
        {
            // Mode 1 shows the answer as the title and column 2 in the single text, and hides the
            // other fields.
            this.transform.Find("bg").Find("title").GetComponent<Text>().text = GameData.Instance.curAnswer;
            this.transform.Find("bg").Find("yin").gameObject.SetActive(false);
            this.transform.Find("bg").Find("explain").gameObject.SetActive(false);
            this.transform.Find("bg").Find("source").gameObject.SetActive(false);
            this.transform.Find("bg").Find("single").GetComponent<Text>().text = Data.Instance.HeadArray[GameData.Instance.curHeadLevel][2];
        }else if (GameData.Instance.curModel == 2)
        {
            this.transform.Find("bg").Find("title").GetComponent<Text>().text = GameData.Instance.curAnswer;

            //add pronunciation
            this.transform.Find("bg").Find("yin").GetComponent<Text>().text = Data.Instance.AnimalArray[GameData.Instance.curAnimalLevel][2];
            this.transform.Find("bg").Find("explain").gameObject.SetActive(false);
            this.transform.Find("bg").Find("source").gameObject.SetActive(false);

            //add description
            this.transform.Find("bg").Find("single").GetComponent<Text>().text = Data.Instance.AnimalArray[GameData.Instance.curAnimalLevel][3];
        }


        // curCoin is set only by a first clear in GamePanel; with no reward the coin widgets are
        // hidden and the back and next buttons move up 100 units.
        if (GameData.Instance.curCoin > 0)
        {
            this.transform.Find("coin").GetComponent<Text>().text = "X" + GameData.Instance.curCoin;
        }else
        {
            //disable coin
            this.transform.Find("Image").gameObject.SetActive(false);
            this.transform.Find("Image2").gameObject.SetActive(false);
            this.transform.Find("coin").gameObject.SetActive(false);
            this.transform.Find("triple").gameObject.SetActive(false);

            //resize
            Vector3 pos1 = this.transform.Find("back").transform.localPosition;
            pos1.y += 100;
            this.transform.Find("back").transform.localPosition = pos1;

            Vector3 pos2 = this.transform.Find("next").transform.localPosition;
            pos2.y += 100;
            this.transform.Find("next").transform.localPosition = pos2;
        }


        // The index stops at the last row: with 10 rows and curLevel 9 it stays 9, so next replays
        // the last level.
        if (GameData.Instance.curModel == 0){
            if (GameData.Instance.curLevel < Data.Instance.Array.Length - 1){
                GameData.Instance.curLevel++;
            }
        }else if (GameData.Instance.curModel == 1)
        {
            if (GameData.Instance.curHeadLevel < Data.Instance.HeadArray.Length - 1){
                GameData.Instance.curHeadLevel++;
            }
        }else if (GameData.Instance.curModel == 2)
        {
            if (GameData.Instance.curAnimalLevel < Data.Instance.AnimalArray.Length - 1){
                GameData.Instance.curAnimalLevel++;
            }
        }
    }

    #region button event
    public void back()
    {
        // Clearing curCoin keeps a later replay, which grants no reward, from showing this round's
        // coins.
        GameData.Instance.curCoin = 0;

        Sound.Instance.PlayEffect("click");
        Sound.Instance.PlayBG("bg");
        Destroy(this.gameObject);
        PanelUtil.showPanel(PanelUtil.panel_level);
    }

    public void next()
    {
        GameData.Instance.curCoin = 0;
        Sound.Instance.PlayEffect("click");
        Destroy(this.gameObject);
        PanelUtil.showPanel(PanelUtil.panel_game);

    }

    public void tripleCoin()
    {
        Sound.Instance.PlayEffect("click");
    }
    #endregion
}
