/*
 * Plays sound effects and looping background music using static state that one scene object sets
 * up. Awake records the instance; Start logs the launch, adds audio sources, loads one clip per
 * SoundType from Resources/AudioClip, and starts the music. Volume (0 to 10), the sound switch and
 * the music switch are stored in PlayerPrefs, and each setter calls CheckBGM so the music follows
 * at once. Play and PlayBGM rely on that setup, so calls made before Start find no source or clip.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    public enum SoundType
    {
        ball,
        bomb,
        gameOver,
        BGM,
        BBTAN_bo,
        color_coins,
        color_colorchange,
        fall,
        getItem,
        good1,
        good2,
        good3,
        good4,
        good5,
        scatter,
        clear,
        split,
        popup,
        /// <summary>
        /// Not a sound: it marks the number of real entries, so the load loop stops before it and
        /// it has no clip.
        /// </summary>
        all
    }
    static SoundManager Instance = null;

    static Dictionary<SoundType, AudioClip> Sounds = new Dictionary<SoundType, AudioClip>();

    static AudioSource AS = null;
    static AudioSource hitAS = null;
    static AudioSource BGMAS = null;

    //获取和存储声音音量信息
    public static int SoundValue
    {
        get
        {
            return PlayerPrefs.GetInt("SoundValue", 10);
        }
        set
        {
            // Out-of-range values are clamped: 15 is stored as 10, and -3 as 0.
            PlayerPrefs.SetInt("SoundValue", Mathf.Clamp(value, 0, 10));
            CheckBGM();
        }
    }

    //获取和设置音效是否开启
    public static bool SoundState
    {
        get
        {
            if (PlayerPrefs.GetInt("SoundState", 1) > 0)
                return true;
            else
                return false;

        }
        set
        {
            if (value)
                PlayerPrefs.SetInt("SoundState", 1);
            else
                PlayerPrefs.SetInt("SoundState", 0);

            CheckBGM();
        }
    }

    //获取和设置音乐是否开启
    public static bool MusicState
    {
        get
        {
            // Off mutes the music in CheckBGM; Play does not read it.
            if (PlayerPrefs.GetInt("MusicState", 1) > 0)
                return true;
            else
                return false;

        }
        set
        {
            if (value)
                PlayerPrefs.SetInt("MusicState", 1);
            else
                PlayerPrefs.SetInt("MusicState", 0);

            CheckBGM();
        }
    }


    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        AppUtils.Instance.UploadStatistic(StatisticConstants.APP_LAUNCHER, AppUtils.OperateType.CLICK);
        Analysis.LogLauncher();
        AS = gameObject.AddComponent<AudioSource>();
        hitAS = gameObject.AddComponent<AudioSource>();
        for (int i = 0; i < (int)SoundType.all; i++)
        {
            // Clip paths come from enum names, so good3 loads AudioClip/good3. A renamed member
            // must match its asset, and a missing asset is stored as null.
            Sounds[(SoundType)i] = Resources.Load<AudioClip>("AudioClip/" + (SoundType)i);
        }   

        PlayBGM();
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="st"></param>
    public static void Play(SoundType st, float pitch = 1f)
    {
        if (SoundState && SoundValue > 0)
        {
            // SoundValue 5 gives a volume of 0.5.
            AS.volume = SoundValue / 10f;
            // Pitch is set on the shared source, so it also applies to one-shots still playing on
            // it.
            AS.pitch = pitch;
            AS.PlayOneShot(Sounds[st]);
        }
    }

    /// <summary>
    /// 背景音乐开始
    /// </summary>
    public static void PlayBGM()
    {
        // Creates the music source only once; later calls do nothing until CloseBGM destroys it
        // and clears the field.
        if (BGMAS == null)
        {
            BGMAS = Instance.gameObject.AddComponent<AudioSource>();
            BGMAS.clip = Sounds[SoundType.BGM];
            BGMAS.loop = true;
            BGMAS.Play();
            CheckBGM();
        }
    }

    /// <summary>
    /// 背景音乐关闭
    /// </summary>
    public static void CloseBGM()
    {
        DestroyImmediate(BGMAS);
        BGMAS = null;
    }

    /// <summary>
    /// 检查BGM的音量
    /// </summary>
    public static void CheckBGM()
    {
        if (BGMAS != null)
        {
            if (SoundState && MusicState && SoundValue > 0)
            {            
                // Music plays at 80% of the effect volume, so SoundValue 5 gives 0.4.
                BGMAS.volume = ((SoundValue / 10f) * 0.8f);
            }
            else
            {
                BGMAS.volume = 0;
            }
        }
    }
}
