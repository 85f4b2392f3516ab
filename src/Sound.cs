/*
 * A scene singleton that owns three audio sources added in Awake: a looping background source, a
 * source for one-shot effects and a source for looping drift sounds. Clips are loaded by name from
 * Resources under ResourcesDir. GameData's Music flag must equal 1 for background playback to
 * start, and its Voice flag must equal 1 for effect playback.
 */
using UnityEngine;
/// <summary>
/// 声音管理器，游戏中所有音效音频的播放
/// </summary>
public class Sound : MonoSingleton<Sound>
{

    /// <summary>
    /// 音频路径
    /// </summary>
    public string ResourcesDir = "audio";
    /// <summary>
    /// BGM音源
    /// </summary>
    private AudioSource m_Bg;
    /// <summary>
    /// 音效源
    /// </summary>
    private AudioSource m_effect;
    /// <summary>
    /// 循环音效源
    /// </summary>
    private AudioSource m_drift;


    protected override void Awake()
    {
        base.Awake();
        m_Bg = gameObject.AddComponent<AudioSource>();
        m_Bg.playOnAwake = false;
        m_Bg.loop = true;

        m_effect = gameObject.AddComponent<AudioSource>();

        m_drift = gameObject.AddComponent<AudioSource>();
    }
    #region BGM
    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="audioName"></param>
    public void PlayBG(string audioName)
    {
        if (GameData.Instance.Music == 1)
        {
            m_Bg.volume = GameData.Instance.MusicVolume;
            // A clip with the same name is just replayed. A different name is loaded, and if that
            // load returns nothing, the current clip stays and nothing is started.
            string bgPath = m_Bg.clip == null ? string.Empty : m_Bg.clip.name;
            if (bgPath != audioName)
            {
                string path = ResourcesDir + "/" + audioName;
                AudioClip clip = Resources.Load<AudioClip>(path);
                if (clip != null)
                {
                    m_Bg.clip = clip;
                    m_Bg.Play();
                }
            }
            else
            {
                m_Bg.Play();
            }

        }

    }

    public void setBgmVolume(float volume)
    {
        // Changes the volume without checking the Music flag.
        m_Bg.volume = volume;
    }

    public void stopBg()
    {
        m_Bg.Stop();
    }
    #endregion
    #region  音效
    public void PlayEffect(string audioName)
    {
        if (GameData.Instance.Voice == 1)
        {
            string path = ResourcesDir + "/" + audioName;
            // The clip is loaded on every call and played with PlayOneShot, so overlapping effects
            // do not cut each other off; the volume is read fresh each time.
            AudioClip clip = Resources.Load<AudioClip>(path);
            m_effect.volume = GameData.Instance.VoiceVolume;
            m_effect.PlayOneShot(clip);
        }
    }
    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="audioName"></param>
    public static void PlayEffect2(string audioName)
    {
        // A static wrapper that does nothing when no Sound instance has woken yet.
        if (MonoSingleton<Sound>.Instance != null)
            MonoSingleton<Sound>.Instance.PlayEffect(audioName);

    }
    /// <summary>
    /// 循环效果
    /// </summary>
    /// <param name="audioName"></param>
    public void PlayDrift(string audioName)
    {
        if (GameData.Instance.Voice == 1)
        {
            string path = ResourcesDir + "/" + audioName;
            AudioClip clip = Resources.Load<AudioClip>(path);
            // The drift source replaces any current drift clip and loops it until StopDrift.
            m_drift.loop = true;
            m_drift.clip = clip;
            m_drift.Play();
        }
    }

    public void StopDrift(string audioName)
    {
        if (GameData.Instance.Voice == 1)
        {
            m_drift.Stop();
        }
    }

    public static void PlayDrift2(string audioName)
    {
        if (MonoSingleton<Sound>.Instance != null)
        {
        }
    }

    public static void StopDrift2(string audioName)
    {
        if (MonoSingleton<Sound>.Instance != null)
        {
        }
    }

    #endregion
}
