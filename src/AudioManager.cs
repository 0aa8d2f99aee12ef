using System.Collections.Generic;
using CultureUI;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Plays the clips named in AudioConfig, loaded from Resources/Audio, on three effect channels
/// (A, B, C) and a looping background channel, only while SettingUI.IsMusic is on. Nothing in the
/// scene carries it: the first call creates its object.
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager instance;

    public static AudioManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject();
                obj.name = "AudioManager";
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<AudioManager>();
            }
            return instance;
        }
    }

    private readonly float BackgroundVolume = 1f;
    private readonly float VolumeFadeTime = 1f;
    private AudioSource m_Background;
    private AudioSource m_EffectA;
    private AudioSource m_EffectB;
    private AudioSource m_EffectC;
    private Dictionary<string, AudioClip> m_ClipDic = new Dictionary<string, AudioClip>();

    private void Awake()
    {
        m_Background = gameObject.AddComponent<AudioSource>();
        m_Background.loop = true;
        m_EffectA = gameObject.AddComponent<AudioSource>();
        m_EffectB = gameObject.AddComponent<AudioSource>();
        m_EffectC = gameObject.AddComponent<AudioSource>();
    }

    public static void PlayAudioEffectA(string name)
    {
        Instance.Play(Instance.m_EffectA, name);
    }

    public static void PlayAudioEffectB(string name)
    {
        Instance.Play(Instance.m_EffectB, name);
    }

    public static void PlayAudioEffectC(string name)
    {
        Instance.Play(Instance.m_EffectC, name);
    }

    public static void StopAudioEffectB()
    {
        Instance.m_EffectB.Stop();
    }

    public static void StopAudioEffectC()
    {
        Instance.m_EffectC.Stop();
    }

    public static void PlayBackground(string name)
    {
        Instance.Play(Instance.m_Background, name);
    }

    public static void StopBackgroundAudio()
    {
        Instance.m_Background.Stop();
    }

    public static void SetAudioBackgroundVolumns(float volume)
    {
        Instance.m_Background.volume = volume;
    }

    /// <summary>
    /// Fades the background music in to its normal volume; switching music off leaves it at 0.
    /// </summary>
    public void VolumnEffect()
    {
        m_Background.volume = 0;
        DOTween.To(x => m_Background.volume = x, 0, BackgroundVolume, VolumeFadeTime);
    }

    private void Play(AudioSource source, string name)
    {
        if (!SettingUI.IsMusic)
        {
            return;
        }
        if (!m_ClipDic.ContainsKey(name))
        {
            m_ClipDic.Add(name, Resources.Load<AudioClip>("Audio/" + name));
        }
        source.clip = m_ClipDic[name];
        source.Play();
    }
}
