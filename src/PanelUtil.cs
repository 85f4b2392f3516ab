/*
 * Opens panels by name; each constant names a prefab under Resources/Prefabs.
 */
using UnityEngine;

public class PanelUtil
{
    public const string panel_home = "HomePanel";
    public const string panel_setting = "SettingPanel";
    public const string panel_theme = "ThemePanel";
    public const string panel_game = "GamePanel";
    public const string panel_result = "ResultPanel";
    public const string panel_level = "LevelPanel";
    public const string panel_ad = "AdPanel";

    void Start()
    {
        
    }

    void Update()
    {

    }

    /// <summary>
    /// Instantiates a new copy under the object named GameCanvas on every call; closing the
    /// previous panel is left to the caller.
    /// </summary>
    public static void showPanel(string name)
    {
        Transform tf = GameObject.Find("GameCanvas").transform;
        GameObject goPanel = (GameObject)Resources.Load("Prefabs/" + name);
        Object.Instantiate(goPanel, tf);
    }
}
