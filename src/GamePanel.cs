/*
 * Runs one word-guessing round. It takes the answer for the current mode and level, builds a
 * shuffled 24-key keyboard from the answer's characters plus distinct characters from other
 * entries, and lets the player move keys into up to four slots and back out. The answer array
 * links each slot to a keyboard index, and every change ends in judgeAnswer. A correct answer
 * updates GameData and hands off to the result panel. Each input restarts a three-second idle
 * timer that sets the NPC thinking.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : BasePanel
{
    /// <summary>
    /// True once the delayed startThinking has run, so the next input returns the NPC to idle
    /// instead of cancelling a pending call.
    /// </summary>
    private bool hasThinking;
    /// <summary>
    /// Set on a correct answer; key, slot and hint input is ignored from then on.
    /// </summary>
    private bool hasSuccess;
    private string fileName;
    /// <summary>
    /// Key i on the keyboard is named "key" + i and shows keyboardkeys[i], so one index ties a slot
    /// entry to its key object and its character.
    /// </summary>
    private string[] keyboardkeys = new string[24];
    /// <summary>
    /// answer[i] is the keyboard index placed in slot i, or -1 when the slot is empty; slots past
    /// the answer length stay -1.
    /// </summary>
    public int[] answer = new int[4];

    // Use this for initialization
    void Start()
    {
        // initPaint must follow initData, which resets the slots, because initPaint sets curAnswer
        // and builds the keyboard and slots from it; the idle timer starts last.
        initData();
        initUI();
        initPaint();
        cancelThinking();
    }


    // Update is called once per frame
    void Update()
    {
        
    }

    #region button event
    public void back()
    {
        Sound.Instance.PlayEffect("click");
        Sound.Instance.PlayBG("bg");
        Destroy(this.gameObject);
        PanelUtil.showPanel(PanelUtil.panel_level);
    }
    #endregion

    public void initData()
    {
        hasSuccess = false;
        hasThinking = false;
        Sound.Instance.PlayEffect("start");
        Sound.Instance.stopBg();//begine game, stop bg
        for (int i = 0; i < 4; i++)
        {
            answer[i] = -1;//init user answer
        }
    }

    public void initUI()
    {
        base.initUI();

        if (GameData.Instance.curModel == 0){ //chengyu model
            this.transform.Find("title").GetComponent<Text>().text = (GameData.Instance.curLevel + 1) + "";
        }else if(GameData.Instance.curModel == 1)
        {
            this.transform.Find("title").GetComponent<Text>().text = (GameData.Instance.curHeadLevel + 1) + "";
        }
        else if (GameData.Instance.curModel == 2)
        {
            this.transform.Find("title").GetComponent<Text>().text = (GameData.Instance.curAnimalLevel + 1) + "";
        }

    }

    public void initAnswer(string s)
    {
        //init user answer layout
        for (int i = 0; i < 4; i++)
        {
            if (i < s.Length)
            {
                this.transform.Find("answer" + i).gameObject.SetActive(true);
            }
            else
            {
                this.transform.Find("answer" + i).gameObject.SetActive(false);
            }
        }

        //fewer than four words, move right
        if (s.Length < 4)
        {
            for (int i = 0; i < 4; i++)
            {
                Vector3 pos = this.transform.Find("answer" + i).localPosition;
                pos.x = pos.x + 105;
                this.transform.Find("answer" + i).localPosition = pos;
            }
        }

        // The success and fail marks shift left by 105 for each character below three: 105 for a
        // two-character answer and 210 for a one-character answer.
        if (s.Length == 2)
        {
            Vector3 pos1 = this.transform.Find("success").localPosition;
            pos1.x = pos1.x - 105;
            this.transform.Find("success").localPosition = pos1;

            Vector3 pos2 = this.transform.Find("fail").localPosition;
            pos2.x = pos2.x - 105;
            this.transform.Find("fail").localPosition = pos2;
        }

        if (s.Length == 1)
        {
            Vector3 pos1 = this.transform.Find("success").localPosition;
            pos1.x = pos1.x - 105*2;
            this.transform.Find("success").localPosition = pos1;

            Vector3 pos2 = this.transform.Find("fail").localPosition;
            pos2.x = pos2.x - 105*2;
            this.transform.Find("fail").localPosition = pos2;
        }
    }

    public void initPaint()
    {
        Image image = this.transform.Find("bg").Find("paint").GetComponent<Image>();
        Sprite sprite = null;
        if (GameData.Instance.curModel == 0)
        {
            int index = GameData.Instance.curLevel;
            fileName = Data.Instance.Array[index][1];
            GameData.Instance.curAnswer = fileName;
            sprite = Data.Instance.getSpriteByName(fileName);

            initKeyboard(GameData.Instance.curAnswer, Data.Instance.Array.Length);
        }
        else if (GameData.Instance.curModel == 1)
        {
            // This mode has no picture: the image is hidden, column 3 is shown as a text clue, and
            // sprite stays null.
            int index = GameData.Instance.curHeadLevel;
            GameData.Instance.curAnswer = Data.Instance.HeadArray[index][1];
            this.transform.Find("bg").Find("paint").gameObject.SetActive(false);
            this.transform.Find("bg").Find("title").GetComponent<Text>().text = Data.Instance.HeadArray[index][3];

            initKeyboard(GameData.Instance.curAnswer, Data.Instance.HeadArray.Length);

        }else if (GameData.Instance.curModel == 2)
        {
            int index = GameData.Instance.curAnimalLevel;
            fileName = Data.animals[index];
            GameData.Instance.curAnswer = Data.Instance.AnimalArray[index][1];

            // Loaded from Resources/kantu by the name in Data.animals, not through
            // getSpriteByName.
            sprite = Resources.Load("kantu/" + fileName, typeof(Sprite)) as Sprite;
            initKeyboard(GameData.Instance.curAnswer,Data.Instance.AnimalArray.Length);
        }
        
        if (sprite != null){
          image.sprite = sprite;
          image.rectTransform.sizeDelta = new Vector2(image.sprite.textureRect.width, image.sprite.textureRect.height);
        }
        initAnswer(GameData.Instance.curAnswer);
    }

    /// <summary>
    /// Fills keyboardkeys with the answer's characters first. It then adds characters from other
    /// entries that are not yet on the keyboard until 24 keys exist, shuffles them and instantiates
    /// one key per entry.
    /// </summary>
    public void initKeyboard(string answer, int totalCount)
    {  
        int len = answer.Length;
        int start = 0;
        for (int i = 0; i < len; i++)
        {
            keyboardkeys[start] = answer.Substring(i, 1);
            start++;
        }


        // The entry index grows by the loop counter on each pass and wraps by totalCount: for a
        // four-character answer and totalCount 100 it visits 4, 5, 7, 10, 14 and so on.
        for (int i = 0; i < 24; i++)
        {
            len += i;
            if (len >= totalCount){
                len = len % totalCount;
            }
            string result = string.Empty;
            if (GameData.Instance.curModel == 0){
                result = Data.idioms[len];
            }else if (GameData.Instance.curModel == 1)
            {
                result = Data.Instance.HeadArray[len][1];
            }else if (GameData.Instance.curModel == 2)
            {
                result = Data.Instance.AnimalArray[len][1];
            }
            for(int j=0; j<result.Length; j++)
            {
                bool shouldAdd = true;
                for (int k = 0; k < start; k++)
                {
                    if (keyboardkeys[k] == result.Substring(j,1))
                    {
                        shouldAdd = false;
                        break;
                    }
                }

                if (shouldAdd && start < 24)
                {
                    keyboardkeys[start] = result.Substring(j, 1);
                    start++;
                }
            }

            if (start >= 24)
            {
                break;
            }
        }

        keyboardkeys = disruptedItems(keyboardkeys);

        Transform ke = this.transform.Find("keyboard");
        GameObject goKey = (GameObject)Resources.Load("Prefabs/keys");
        for (int i = 0; i < 24; i++)
        {
            GameObject key = Instantiate(goKey, ke);
            // Keys sit in three rows of eight: x steps 84 from -294 and y steps down 78 from 78,
            // so key 9 lands at column 1, row 1, position (-210, 0).
            key.transform.localPosition = new Vector3(-294 + (i % 8) * 84, 78 - (i / 8) * 78 , 0);
            key.transform.Find("Text").GetComponent<Text>().text = keyboardkeys[i];
            // The key's own click handler parses this index text and sends it to keyClick.
            key.transform.Find("index").GetComponent<Text>().text = i + "";
            key.name = "key" + i;
        }

    }

    //shuffle keys
    public string[] disruptedItems(string[] arrays) {
        string temp = string.Empty;
        for (int i = 0; i < arrays.Length; i++)
        {
            int des = Random.Range(0, arrays.Length - 1);
            if (des != i)
            {
                temp = arrays[i];
                arrays[i] = arrays[des];
                arrays[des] = temp;
            }
        }
        return arrays;
    }

    /// <summary>
    /// Puts the key's character into the first empty slot within the answer length and hides the
    /// key. With every slot full nothing is placed, but the answer is judged again.
    /// </summary>
    public void keyClick(int index)
    {
        if (hasSuccess)
        {
            return;
        }
        cancelThinking();
        Sound.Instance.PlayEffect("click");
        for (int i = 0; i < GameData.Instance.curAnswer.Length; i++)
        {
            if (answer[i] == -1)
            {
                answer[i] = index;

                //show value
                this.transform.Find("answer" + i).Find("Text").GetComponent<Text>().text = keyboardkeys[index];

                //hide key
                Transform ke = this.transform.Find("keyboard");
                ke.Find("key" + (index)).gameObject.SetActive(false);

                break;
            }
        }

        judgeAnswer();
    }

    /// <summary>
    /// Judges only when every slot up to the answer length is filled; a three-character answer with
    /// two slots filled does nothing.
    /// </summary>
    public void judgeAnswer(){
        int total = GameData.Instance.curAnswer.Length;
        if (total == 1 && answer[0] != -1)
        {
            doJudge(1);
        }
        else if (total == 2 && answer[0] != -1 && answer[1] != -1)
        {
            doJudge(2);
        }
        else if (total == 3 && answer[0] != -1 && answer[1] != -1 && answer[2] != -1)
        {
            doJudge(3);
        }else if(total == 4 && answer[0] != -1 && answer[1] != -1 && answer[2] != -1 && answer[3] != -1)
        {
            doJudge(4);
        }
    }

    /// <summary>
    /// Compares each placed key's character with the answer character at the same position; one
    /// mismatch fails the answer.
    /// </summary>
    public void doJudge(int length) {
        bool isSuccess = true;
        for (int i = 0; i < length; i++)
        {
            if (keyboardkeys[answer[i]] != GameData.Instance.curAnswer.Substring(i, 1))
            {
                isSuccess = false;
                break;
            }
        }
        if (isSuccess)
        {
            gotoSuccess();
        }
        else
        {
            gotoFail();
        }
    }

    /// <summary>
    /// Coins go only to a level at or past the unlocked one. With Level 5, clearing curLevel 5
    /// raises Level to 6, adds 3 coins and sets curCoin to 3, while clearing curLevel 3 changes
    /// none of them. The result panel opens after two seconds.
    /// </summary>
    public void gotoSuccess()
    {
        hasSuccess = true;
       
        this.transform.Find("success").gameObject.SetActive(true);

        GameObject.FindGameObjectWithTag("NPC").GetComponent<NPC>().npcRight();

        Sound.Instance.PlayEffect("right");

        if (GameData.Instance.curModel == 0){
            if (GameData.Instance.curLevel >= GameData.Instance.Level)
            {
                GameData.Instance.Level++;
                GameData.Instance.Coin += 3;
                GameData.Instance.curCoin = 3;
            }
        }else if (GameData.Instance.curModel == 1)
        {
            if (GameData.Instance.curHeadLevel >= GameData.Instance.LevelHead)
            {
                GameData.Instance.LevelHead++;
                GameData.Instance.Coin += 3;
                GameData.Instance.curCoin = 3;
            }
        }else if (GameData.Instance.curModel == 2)
        {
            if (GameData.Instance.curAnimalLevel >= GameData.Instance.LevelAnimal)
            {
                GameData.Instance.LevelAnimal++;
                GameData.Instance.Coin += 3;
                GameData.Instance.curCoin = 3;
            }

        }

        this.Invoke("gotoResult",2);
    }

    /// <summary>
    /// The filled slots stay as they are; the fail mark is hidden again when answerClick clears a
    /// slot.
    /// </summary>
    public void gotoFail()
    {
        Sound.Instance.PlayEffect("wrong");
        GameObject.FindGameObjectWithTag("NPC").GetComponent<NPC>().npcWrong();
        this.transform.Find("fail").gameObject.SetActive(true);
    }

    public void gotoResult()
    {
        Sound.Instance.PlayEffect("success");
        Destroy(this.gameObject);
        PanelUtil.showPanel(PanelUtil.panel_result);
    }

    public void answerClick1()
    {
        answerClick(0);
    }

    public void answerClick2()
    {
        answerClick(1);
    }

    public void answerClick3()
    {
        answerClick(2);
    }

    public void answerClick4()
    {
        answerClick(3);
    }

    /// <summary>
    /// Returns the slot's key to the keyboard and empties the slot; clicking an empty slot only
    /// plays the sound and restarts the idle timer.
    /// </summary>
    public void answerClick(int index){
        if (hasSuccess)
        {
            return;
        }
        cancelThinking();
        Sound.Instance.PlayEffect("click");
        if (answer[0] != -1 && answer[1] != -1 && answer[2] != -1 && answer[3] != -1)
        {
            GameObject.FindGameObjectWithTag("NPC").GetComponent<NPC>().npcIdle();
        }
        if (answer[index] != -1)
        {
            //show key
            Transform ke = this.transform.Find("keyboard");
            ke.Find("key" + answer[index]).gameObject.SetActive(true);

            this.transform.Find("answer" + index).Find("Text").GetComponent<Text>().text = string.Empty;

            answer[index] = -1;

            this.transform.Find("success").gameObject.SetActive(false);
            this.transform.Find("fail").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fixes the first slot that is empty or wrong. It takes the first key showing the expected
    /// character, clears that slot and any slot already holding the key, places the key there and
    /// judges.
    /// </summary>
    public void doPrompt()
    {
        

        for (int i = 0; i < 4; i++)
        {
            if (answer[i] == -1 || keyboardkeys[answer[i]] != GameData.Instance.curAnswer.Substring(i, 1))
            {
                for (int j = 0; j < 24; j++)
                {
                    if (GameData.Instance.curAnswer.Substring(i, 1) == keyboardkeys[j])
                    {
                        //first clear answer
                        answerClick(i);
                        //and the slot that holds this key
                        for (int k = 0; k < 4; k++)
                        {
                            if (answer[k] == j)
                            {
                                answerClick(k);
                            }
                        }

                        // Example: the answer is "ABCD", slot 2 holds key 7 showing "A", and slot
                        // 0 is empty; slot 2 is cleared and key 7 moves to slot 0.
                        answer[i] = j;

                        //show value
                        this.transform.Find("answer" + i).Find("Text").GetComponent<Text>().text = keyboardkeys[j];

                        //hide key
                        Transform ke = this.transform.Find("keyboard");
                        ke.Find("key" + (j)).gameObject.SetActive(false);

                        break;
                    }
                }

                judgeAnswer();

                break;
            }
        }
    }

    /// <summary>
    /// A hint costs 30 coins, which are deducted and shown through updateCoin before doPrompt runs;
    /// with fewer coins the ad panel opens and nothing is charged.
    /// </summary>
    public void prompt()
    {
        if (hasSuccess)
        {
            return;
        }
        cancelThinking();

        if (GameData.Instance.Coin >= 30)
        {
            GameData.Instance.Coin -= 30;

            updateCoin();

            doPrompt();
        }
        else
        {
            Sound.Instance.PlayEffect("click");
            PanelUtil.showPanel(PanelUtil.panel_ad);
        }
    }

    /// <summary>
    /// If the NPC is already thinking it goes back to idle; otherwise the pending startThinking is
    /// cancelled. Either way a new three-second timer starts, so the NPC thinks only after three
    /// seconds without input.
    /// </summary>
    public void cancelThinking()
    {
        if (hasThinking == true){
            GameObject.FindGameObjectWithTag("NPC").GetComponent<NPC>().npcIdle();
        }else{
            this.CancelInvoke("startThinking");
        }
        penddingThinking();
                
    }

    public void penddingThinking()
    {
        hasThinking = false;
        this.Invoke("startThinking",3);
    }

    public void startThinking()
    {
        hasThinking = true;
        GameObject.FindGameObjectWithTag("NPC").GetComponent<NPC>().npcThinking();
    }
}
