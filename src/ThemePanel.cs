/*
 * Chooses one of three game modes by storing 0, 1 or 2 in GameData.curModel and opening the game
 * panel, which reads that value when it starts; back returns to the home panel.
 */
using UnityEngine;

public class ThemePanel : BasePanel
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
    #region button event
    public void back()
    {
        Sound.Instance.PlayEffect("click");
        Destroy(this.gameObject);
        PanelUtil.showPanel(PanelUtil.panel_home);
        
    }

    public void gotoChengyu()
    {
        Sound.Instance.PlayEffect("click");
        // In GamePanel, mode 0 reads its levels from Data.Instance.Array, mode 1 from HeadArray
        // and mode 2 from AnimalArray.
        GameData.Instance.curModel = 0;
        PanelUtil.showPanel(PanelUtil.panel_game);
        Destroy(this.gameObject);
    }

    public void gotoHead()
    {
        Sound.Instance.PlayEffect("click");
        GameData.Instance.curModel = 1;
        PanelUtil.showPanel(PanelUtil.panel_game);
        Destroy(this.gameObject);
    }

    public void gotoAnimal()
    {
        Sound.Instance.PlayEffect("click");
        GameData.Instance.curModel = 2;
        PanelUtil.showPanel(PanelUtil.panel_game);
        Destroy(this.gameObject);
    }

    #endregion
}
