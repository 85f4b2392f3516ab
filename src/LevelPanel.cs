using UnityEngine;
using UnityEngine.UI;

public class LevelPanel : BasePanel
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
        PanelUtil.showPanel(PanelUtil.panel_theme);
    }
    #endregion
    /// <summary>
    /// Hides BasePanel.initUI and only forwards to it, adding the coin layer on Start.
    /// </summary>
    public void initUI()
    {
        base.initUI();
    }
}
