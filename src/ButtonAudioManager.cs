/*
 * Plays the button click sound through this object's AudioSource, which Awake preloads with the
 * clip at pitch 1; playback is skipped when GameData reports sound switched off.
 */
using UnityEngine;

public class ButtonAudioManager : MonoBehaviour
{
    public static ButtonAudioManager instance;

    public AudioClip button;

    AudioSource soundEffectsAudio;

    public void Awake()
    {
        instance = this;
        soundEffectsAudio = GetComponent<AudioSource>();

        soundEffectsAudio.clip = button;
        soundEffectsAudio.pitch = 1;
    }

    // Use this for initialization
    void Start()
    {

    }

    public void PlayButtonSoundEffect()
    {
        //判断系统是否开启音乐
        if (!GameData.Instance().systemProperty.IsSoundOpen)
        {
            return;
        }

        soundEffectsAudio.Play();
    }
}
