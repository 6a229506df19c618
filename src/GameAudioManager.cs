/*
 * Plays game sound effects by alternating between two AudioSources taken from the main camera, so
 * a new effect does not cut off the previous one. PlaySoundEffect picks the clip for the enum
 * value, sets looping only for the countdown, plays it and advances the index. PauseSoundEffect
 * pauses or resumes the source that played last.
 */
using UnityEngine;

public class GameAudioManager : MonoBehaviour
{
    public static GameAudioManager instance;

    public AudioClip CountdownMusic;
    public AudioClip coinMusic;
    public AudioClip gameOver;
    public AudioClip noticeMusic;

    private AudioSource[] soundEffectsAudio;
    private int nextSoundEffectsAudioIndex = 0;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // The main camera must carry at least two AudioSource components; only the first two are
        // used.
        AudioSource[] audios = Camera.main.GetComponents<AudioSource>();
        soundEffectsAudio = new AudioSource[2];
        soundEffectsAudio[0] = audios[0];
        soundEffectsAudio[1] = audios[1];
    }

    public void PlaySoundEffect(SoundEffects soundEffect)
    {
        //判断系统是否开启音乐
        if (!GameData.Instance().systemProperty.IsSoundOpen)
        {
            return;
        }

        AudioClip audioClip = null;
        float Pitch = 1;
        // An enum value with no case here leaves the clip null.
        switch (soundEffect)
        {
            case SoundEffects.CountdownEffect:
                audioClip = CountdownMusic;
                soundEffectsAudio[nextSoundEffectsAudioIndex].loop = true;
                break;
            case SoundEffects.CoinSoundEffect:
                audioClip = coinMusic;
                soundEffectsAudio[nextSoundEffectsAudioIndex].loop = false;
                break;
            case SoundEffects.GameOverSoundEffect:
                audioClip = gameOver;
                soundEffectsAudio[nextSoundEffectsAudioIndex].loop = false;
                break;
            case SoundEffects.NoticeEffect:
                audioClip = noticeMusic;
                soundEffectsAudio[nextSoundEffectsAudioIndex].loop = false;
                break;
        }


        soundEffectsAudio[nextSoundEffectsAudioIndex].pitch = Pitch;
        soundEffectsAudio[nextSoundEffectsAudioIndex].clip = audioClip;
        soundEffectsAudio[nextSoundEffectsAudioIndex].Play();
        // Round robin: playing on source 0 sets the index to 1; the next play uses source 1 and
        // wraps the index back to 0.
        nextSoundEffectsAudioIndex = (nextSoundEffectsAudioIndex + 1) % soundEffectsAudio.Length;

    }

    public void PauseSoundEffect(bool Pause)
    {
        // Acts on the source that PlaySoundEffect used last.
        int lastSoundEffectsAudioIndex = (nextSoundEffectsAudioIndex + 1) % soundEffectsAudio.Length;
        // With two sources, (next + 1) % 2 equals next - 1; after playing on source 0, next is 1
        // and this picks 0.
        if (Pause)
        {
            soundEffectsAudio[lastSoundEffectsAudioIndex].Pause();
        }
        if (!Pause)
        {
            soundEffectsAudio[lastSoundEffectsAudioIndex].Play();
        }
    }
}
