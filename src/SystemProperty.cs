/*
 * A plain holder for the sound, music, language and version settings, plus the PlayerPrefs key
 * names that GameData stores them under. Init restores the values used on a first run.
 */
using UnityEngine;

public class SystemProperty 
{
    /// <summary>
    /// Saved values are found by these key strings, so renaming one loses whatever is stored under
    /// the old key.
    /// </summary>
    public string IsSoundOpenStr = "SystemProperty.isSoundOpen";
    public string IsMusicOpenStr = "SystemProperty.isMusicOpen";
    public string LanguageStr = "SystemProperty.language";
    public string CurrentVersionStr = "SystemProperty.currentVersion";
    private bool isSoundOpen = true;
    private bool isMusicOpen = true;
    /// <summary>
    /// Until Init or a read from PlayerPrefs sets it, this holds the enum's default value rather
    /// than EN.
    /// </summary>
    private SystemLanguage language;
    private string currentVersion = "1.0.1";

    public void Init()
    {
        isSoundOpen = true;
        isMusicOpen = true;
        language = SystemLanguage.EN;
        // On later runs, GameData replaces this with the stored version string.
        currentVersion = "1.0.1";
    }

    public bool IsSoundOpen
    {
        get
        {
            return isSoundOpen;
        }
        set
        {
            isSoundOpen = value;
        }
    }
    public bool IsMusicOpen
    {
        get
        {
            return isMusicOpen;
        }
        set
        {
            isMusicOpen = value;
        }
    }
    public SystemLanguage Language
    {
        get
        {
            return language;
        }
        set
        {
            language = value;
        }
    }

    public string CurrentVersion
    {
        get
        {
            return currentVersion;
        }
        set
        {
            currentVersion = value;
        }
    }
}
