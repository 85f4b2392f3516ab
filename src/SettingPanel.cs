/*
 * Binds the music and effect volume sliders to GameData and shows each volume as a whole
 * percentage.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : BasePanel
{

    private Slider musicSlider;//音乐音量控制
    private Slider audioSlider;//音效音量控制

    private Text musicVolume;//音乐音量大小
    private Text audioVolume;//音效音量大小

    // Use this for initialization
    void Start()
    {
        initData();
        initUI();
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
        musicSlider = this.transform.Find("bg").Find("SliderMusic").GetComponent<Slider>();
        musicSlider.value = GameData.Instance.MusicVolume;
        audioSlider = this.transform.Find("bg").Find("SliderAudio").GetComponent<Slider>();
        audioSlider.value = GameData.Instance.VoiceVolume;
        musicVolume = this.transform.Find("bg").Find("music").GetComponent<Text>();
        audioVolume = this.transform.Find("bg").Find("audio").GetComponent<Text>();

        // The percentage is truncated: a volume of 0.756 shows 75%.
        musicVolume.text = ((int)(GameData.Instance.MusicVolume * 100)).ToString() + "%";
        audioVolume.text = ((int)(GameData.Instance.VoiceVolume * 100)).ToString() + "%";
    }

    #region button event
    /// <summary>
    /// Only closes this panel; opening settings did not destroy the panel underneath.
    /// </summary>
    public void back()
    {
        Sound.Instance.PlayEffect("click");
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 音乐音量调节
    /// </summary>
    public void onMusicChange()
    {
        // Ignores calls made before initUI has cached both the slider and its label.
        if (musicSlider != null && musicVolume != null)
        {
            musicVolume.text = ((int)(musicSlider.value * 100)).ToString() + "%";
            GameData.Instance.MusicVolume = musicSlider.value;
            // Music volume is applied to the playing background source at once.
            Sound.Instance.setBgmVolume(GameData.Instance.MusicVolume);
        }
    }

    /// <summary>
    /// 音效音量调节
    /// </summary>
    public void onVoiceChange()
    {
        if (audioSlider != null && audioVolume != null)
        {
            audioVolume.text = ((int)(audioSlider.value * 100)).ToString() + "%";
            // Effect volume is only stored; PlayEffect reads it again on each play.
            GameData.Instance.VoiceVolume = audioSlider.value;
        }
    }
    #endregion
}
