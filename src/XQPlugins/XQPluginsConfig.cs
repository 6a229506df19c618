/*
 * Compile-time identity, version and build-configuration constants for two language builds, plus
 * one mutable static that selects between them at run time. nLanguage starts as EN and is set by
 * XQPluginsInit.initPlugins from the saved game language. The Umeng singletons read it in their
 * Awake, so it must be set before they are first created. Const values are inlined into the
 * assemblies that reference them, so changing one takes effect only after those assemblies are
 * rebuilt.
 */
using UnityEngine;

namespace XQPlugins
{
    public class XQPluginsConfig
    {
        public const string nChannel = "normal";
        public const bool useMic = false;
        public const bool splashAD = false;

        public const string nAPPName_CN = "驾考模拟3D";
        public const string nAPPName_EN = "DrivingSchool 3D";
        public const string nAppleID_CN = "YOUR_APPLE_ID_CN";
        public const string nAppleID_EN = "YOUR_APPLE_ID_EN";
        public const string nBundleID_CN = "com.AlraTo.DrivingSchool3DCN";
        public const string nBundleID_EN = "com.AlraTo.DrivingSchool3DEN";

        /// <summary>
        /// XQPopUpRate.isRated requires the saved version to equal this string, so changing it
        /// makes isRated return false again until Rated is called.
        /// </summary>
        public const string nVersion = "3.0.1";
        public const string nVersionBulid = "3.0.1.0";

        public const string releaseConfig_id_CN = "YOUR_RELEASE_CONFIG_ID";
        public const string releaseConfig_name_CN = "Driving School 3D CN Distribution";

        public const string debugConfig_id_CN = "YOUR_DEBUG_CONFIG_ID";
        public const string debugConfig_name_CN = "Driving School 3D CN Development";

        public const string releaseConfig_id_EN = "YOUR_RELEASE_CONFIG_ID";
        public const string releaseConfig_name_EN = "Driving School 3D CN Distribution";

        public const string debugConfig_id_EN = "YOUR_DEBUG_CONFIG_ID";
        public const string debugConfig_name_EN = "Driving School 3D CN Development";

        /// <summary>
        /// Only two languages exist here; initPlugins maps every game language other than CN,
        /// including KO and JP, to EN.
        /// </summary>
        public enum ConfigLanguage
        {
            EN = 0,
            CN
        }

        /// <summary>
        /// Evaluated on every get, so it follows whatever nLanguage holds at that moment.
        /// </summary>
        public static string nAppleID
        {
            get
            {
                if (nLanguage == ConfigLanguage.CN)
                {
                    return nAppleID_CN;
                }
                else
                {
                    return nAppleID_EN;
                }
            }
        }

        public static ConfigLanguage nLanguage = ConfigLanguage.EN;
    }
}
