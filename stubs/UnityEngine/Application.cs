// Stand-in for UnityEngine.Application: data folder set by the host, platform, locale language, LoadLevel.
using System;
using System.Globalization;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsEditor,
        Android,
        IPhonePlayer
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
        ChineseTraditional, Unknown
    }

    public static class Application
    {
        /// <summary>
        /// This path can be set, and it defaults to a folder under the temp path. Unity's is
        /// read-only and set per platform.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "game-data");
        /// <summary>
        /// These are fixed: always playing, never the editor, always Android. Unity reports the
        /// player that is actually running.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        // The machine's UI language, by the English name of its neutral culture.
        public static SystemLanguage systemLanguage
        {
            get
            {
                string name = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                try
                {
                    name = CultureInfo.GetCultureInfo(name).EnglishName;
                }
                catch (CultureNotFoundException)
                {
                }
                return Enum.TryParse(name, out SystemLanguage lang) ? lang : SystemLanguage.Unknown;
            }
        }

        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
    }
}
