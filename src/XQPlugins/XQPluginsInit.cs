/*
 * Startup component that runs once the scene starts. On the app's first run it seeds the saved
 * language from the device language, then initPlugins copies that language into XQPluginsConfig,
 * creates the Umeng statistics and social singletons and starts the two ad modules. Finally it
 * loads LoadingScene with Carport as the target. Order matters: the language must be set before
 * the singletons are touched, because their Awake reads it.
 */
using UnityEngine;

namespace XQPlugins
{
    public class XQPluginsInit : MonoBehaviour
    {
        public void initPlugins()
        {
            #region 设置广告语言
            if (GameData.Instance().systemProperty.Language == SystemLanguage.CN)
            {
                XQPluginsConfig.nLanguage = XQPluginsConfig.ConfigLanguage.CN;
            }
            else
            {
                XQPluginsConfig.nLanguage = XQPluginsConfig.ConfigLanguage.EN;
            }
            #endregion

            #region 初始化友盟参数
            // Reading instance creates each singleton on first access. Unity runs Awake as soon as
            // AddComponent adds it, so the native Umeng setup sees the language assigned just
            // above.
            XQUmengStatistics um = XQUmengStatistics.instance;
            XQUMengSocial umSocial = XQUMengSocial.instance;
            #endregion

            #region 初始化广告
            XQInsert.instance.initAD();
            XQVedio.instance.initAD();
            #endregion
        }

		/// <summary>
		/// Static, so the first-run language check happens at most once per process even if Start
		/// runs again after a scene reload.
		/// </summary>
		private static bool gotLanguage = false;

		SystemLanguage getAppLanguage()
		{
            // Only Japanese and Korean device languages are recognised; every other language,
            // Chinese included, becomes EN.
            switch (Application.systemLanguage)
           	{
                case UnityEngine.SystemLanguage.Japanese:
                    return SystemLanguage.JP;
                case UnityEngine.SystemLanguage.Korean:
                    return SystemLanguage.KO;
                default:
                    return SystemLanguage.EN;
           }
		}

		// Use this for initialization
		void Start()
        {
			if (!gotLanguage)
            {
				gotLanguage = true;

                // The language is seeded and saved only on the first run, so a language the player
                // has chosen later is not overwritten. setFirstRun(false) comes after the save.
                if (GameData.Instance().isFirstRun)
                {
                    GameData.Instance().systemProperty.Language = getAppLanguage();
                    GameData.Instance().SaveSystemProperty();

                    GameData.Instance().setFirstRun(false);
                }
            }

            initPlugins();

            // The target scene name is stored before LoadingScene is loaded, so the loading scene
            // knows where to go next.
            LoadingSceneManager.currentSceneName = "Carport";
            UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingScene");
        }
	}
}
