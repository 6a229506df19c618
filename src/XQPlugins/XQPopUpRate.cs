/*
 * Singleton component for rating prompts and small native calls, reached through a lazily created
 * instance that persists across scene loads. Rating state lives in XQOtherSave: isRated is true
 * only when the saved rated flag is set and the saved version equals XQPluginsConfig.nVersion.
 * Rated writes both values. isOpenRate decides whether to show a prompt by combining a
 * per-instance call counter with a random roll. Android calls go through AndroidHandle.Call by
 * native method name, and the DllImport declarations bind to statically linked native entry
 * points.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;

namespace XQPlugins
{
	public class XQPopUpRate : MonoBehaviour
	{
        [DllImport("__Internal", EntryPoint = "Other_openRate")]
        static extern void Other_openRate(string appid);

	    [DllImport("__Internal", EntryPoint = "Other_openMoreGame")]
		static extern void Other_openMoreGame(string url);

        [DllImport("__Internal", EntryPoint = "Other_openiTunesLink")]
        static extern void Other_openiTunesLink(string appid);

        [DllImport("__Internal", EntryPoint = "Other_showToast")]
        static extern void Other_showToast(string message);

        [DllImport("__Internal")]
        public static extern bool Other_GetFPS();

        private int _RateCount = 0;

        private static XQPopUpRate _instance;

        /// <summary>
        /// Creates a new GameObject with this component on first access. Awake then stores it and
        /// marks it to survive scene loads.
        /// </summary>
        public static XQPopUpRate instance {
		    get {
		        if (_instance == null) {
		            _instance = new GameObject("XQPopUpRate").AddComponent<XQPopUpRate>();
		        }
		        return _instance;
		    }
		}

        void Awake()
        {
            // A scene-placed instance that wakes later replaces whichever instance was stored
            // before.
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// Both branches return true, so the result is the same on every platform.
        /// </summary>
        public bool GetFPS()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return true;
            }
            else
            {
                return true;
            }
        }

		public void showToast(string message)
		{
            // The toast is sent only on Android; on other platforms this call does nothing.
            if (Application.platform == RuntimePlatform.Android)
            {
				AndroidHandle.Call("Other_showToast", message);
            }
		}

		public void openiTunesLink(string appleid)
		{
			Debug.Log("openiTunesLink:" + appleid);
		}

        public void openMoreGame(string moreGameURL)
        {
			Debug.Log("openMoreGame:" + moreGameURL);
            AndroidHandle.Call("Other_openMoreGame", moreGameURL);
        }

        public void openRate()
        {
			Debug.Log("openRate!");
            // Returns early once the current version is marked as rated.
            if (this.isRated())
            {
                return;
            }
        }

		public void openRateLink()
		{
		}

		#region "已经评价"
		/// <summary>
		/// Example: a saved version of "3.0.0" with rated set, compared against nVersion "3.0.1",
		/// returns false, so prompts become possible again.
		/// </summary>
		public bool isRated()
        {
            string version = XQOtherSave.instance.version;
			if (XQPluginsConfig.nVersion.Equals(version))
            {
                if (XQOtherSave.instance.rated)
                {
                    return true;
                }
            }

            return false;
		}

        public void Rated(string rate)
        {
            Debug.Log("**************************** Rated  version = " + XQPluginsConfig.nVersion);
            if (this.isRated())
            {
                return;
            }
            // The flag and version are stored together, so the rating counts only for the version
            // that is current now.
            XQOtherSave.instance.rated = true;
            XQOtherSave.instance.version = XQPluginsConfig.nVersion;
        }
		#endregion

		#region "是否可以弹出评分页面"
		public bool isOpenRate()
		{
            bool isOpenRate = false;

            if (!this.isRated())
            {
                // The counter is an instance field that is not saved, so it starts from 0 for each
                // new instance.
                this._RateCount++;

                // Only odd-numbered calls (1st, 3rd, 5th and so on) reach the roll; even-numbered
                // calls always return false.
                if (this._RateCount % 2 != 0)
                {
                    // The int overload of Range excludes its maximum, so roll is 0, 1 or 2. Only 0
                    // passes the test below, giving 1 in 3 on odd calls and about 1 in 6 across
                    // all calls.
                    int roll = UnityEngine.Random.Range(0, 3);

                    if (roll % 3 == 0)
                    {
                        isOpenRate = true;
                    }
                }
            }

            return isOpenRate;
        }
		#endregion
	}
}
