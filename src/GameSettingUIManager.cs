/*
 * Settings pop-up that mirrors and edits the language, music and sound options stored in
 * GameData's systemProperty. Init copies the stored values into the toggles and mutes the music
 * source to match. Each language or toggle handler changes both the live setting and the stored
 * property. The close button saves the property before hiding.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSettingUIManager : PopUpWindow {
    public AudioSource audioSource;

    public Toggle toggle_CN, toggle_EN, toggle_JP, toggle_KO, toggle_Music, toggle_Sound;
    public Slider slider_Music, slider_Sound;

    public void Init()
    {
        // The Korean case sets Localization to "KOR" while the enum value is KO; the other cases
        // use the same code for both. Any other language leaves the toggles and Localization
        // unchanged.
        switch (GameData.Instance().systemProperty.Language)
        {
            case SystemLanguage.EN:
                Localization.language = "EN";
                toggle_EN.isOn = true;
                break;
            case SystemLanguage.CN:
                Localization.language = "CN";
                toggle_CN.isOn = true;
                break;
            case SystemLanguage.KO:
                Localization.language = "KOR";
                toggle_KO.isOn = true;
                break;
            case SystemLanguage.JP:
                Localization.language = "JP";
                toggle_JP.isOn = true;
                break;
            default:
                break;
        }

        bool isMusicOpen = GameData.Instance().systemProperty.IsMusicOpen;
        bool isSoundOpen = GameData.Instance().systemProperty.IsSoundOpen;

        toggle_Music.isOn = isMusicOpen;
        toggle_Sound.isOn = isSoundOpen;

        // audioSource is optional; without one, the music setting affects only the toggle and the
        // stored flag.
        if (audioSource)
        {
            audioSource.mute = !isMusicOpen;
        }
    }

    /// <summary>
    /// Each Choise method sets the Localization code and the stored enum together; neither is
    /// written to storage until OnCloseButton.
    /// </summary>
    public void ChoiseEN()
    {
        ButtonAudioManager.instance.PlayButtonSoundEffect();
        Localization.language = "EN";

        GameData.Instance().systemProperty.Language = SystemLanguage.EN;
    }

    public void ChoiseCN()
    {
        ButtonAudioManager.instance.PlayButtonSoundEffect();
        Localization.language = "CN";

        GameData.Instance().systemProperty.Language = SystemLanguage.CN;
    }
    public void ChoiseKO()
    {
        ButtonAudioManager.instance.PlayButtonSoundEffect();
        Localization.language = "KOR";
        GameData.Instance().systemProperty.Language = SystemLanguage.KO;
    }
    public void ChoiseJP()
    {
        ButtonAudioManager.instance.PlayButtonSoundEffect();
        Localization.language = "JP";
        GameData.Instance().systemProperty.Language = SystemLanguage.JP;
    }

    /// <summary>
    /// The change applies at once, but it persists only after OnCloseButton saves the system
    /// property.
    /// </summary>
    public void OnMusicValueChange(bool isOn)
    {
        ButtonAudioManager.instance.PlayButtonSoundEffect();

        toggle_Music.isOn = isOn;

        if (audioSource)
        {
            audioSource.mute = !isOn;
        }

        GameData.Instance().systemProperty.IsMusicOpen = isOn;
    }

    /// <summary>
    /// Unlike music, no audio source is touched here; only the toggle and the stored flag change.
    /// </summary>
    public void OnSoundValueChange(bool isOn)
    {
        ButtonAudioManager.instance.PlayButtonSoundEffect();

        toggle_Sound.isOn = isOn;
        GameData.Instance().systemProperty.IsSoundOpen = isOn;
    }

    public void OnMusicSliderValueChange(float value)
    {
    }

    public void OnSoundSliderValueChange(float value)
    {
    }

    /// <summary>
    /// SaveSystemProperty runs before Hide, so every choice made since Init is stored when the
    /// window closes.
    /// </summary>
    public void OnCloseButton() {

        ButtonAudioManager.instance.PlayButtonSoundEffect();
        GameData.Instance().SaveSystemProperty();

        Hide();
    }
}
