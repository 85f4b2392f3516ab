/// <summary>
/// 游戏数据：当前模式、关卡、金币和声音设置，不保存
/// </summary>
public class GameData
{
    public static GameData Instance = new GameData();

    public int curModel;//0 chengyu, 1 head, 2 animal
    /// <summary>
    /// Levels count from 0 as row indexes into Data, so 0 to 7 for the eight rows.
    /// </summary>
    public int curLevel;
    public int curHeadLevel;
    public int curAnimalLevel;
    public int Level;//next level not yet solved
    public int LevelHead;
    public int LevelAnimal;
    public int Coin;
    public int curCoin;//coins just earned
    public string curAnswer;

    public int Music = 1;
    public int Voice = 1;
    public float MusicVolume = 1;
    public float VoiceVolume = 1;
}
