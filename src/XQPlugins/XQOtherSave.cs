using UnityEngine;

namespace XQPlugins
{
    /// <summary>
    /// Whether the player rated the app, and for which version. Both are kept in PlayerPrefs.
    /// </summary>
    public class XQOtherSave
    {
        private const string VersionStr = "XQOtherSave.version";
        private const string RatedStr = "XQOtherSave.rated";

        private static XQOtherSave _instance;

        public static XQOtherSave instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new XQOtherSave();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Empty until the first rating is saved.
        /// </summary>
        public string version
        {
            get
            {
                return PlayerPrefs.GetString(VersionStr);
            }
            set
            {
                PlayerPrefs.SetString(VersionStr, value);
            }
        }

        public bool rated
        {
            get
            {
                return PlayerPrefs.GetInt(RatedStr) == 1;
            }
            set
            {
                PlayerPrefs.SetInt(RatedStr, value ? 1 : 0);
            }
        }
    }
}
