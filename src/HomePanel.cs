/*
 * Home screen with two actions: settings opens on top of this panel, which stays, while starting
 * the game replaces this panel with the theme panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class HomePanel : BasePanel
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

    }

    #region button event
    public void gotoSetting()
    {
        Sound.Instance.PlayEffect("click");
        PanelUtil.showPanel(PanelUtil.panel_setting);
    }

    public void startGame()
    {
        Sound.Instance.PlayEffect("click");
        PanelUtil.showPanel(PanelUtil.panel_theme);
        Destroy(this.gameObject);
    }
    #endregion
}
