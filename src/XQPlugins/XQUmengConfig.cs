/*
 * Constant analytics app keys for each device type and language, and app id and key pairs for each
 * social platform. XQUmengStatistics.Awake reads the analytics keys, and XQUMengSocial.Awake
 * passes the social pairs to the native side for whichever language is active.
 */
using UnityEngine;

namespace XQPlugins
{
    public class XQUmengConfig
    {
        public const string n_CN_iphone_id = "YOUR_UMENG_APPKEY_CN_IPHONE";
        public const string n_CN_iPad_id = "YOUR_UMENG_APPKEY_CN_IPAD";
        public const string n_CN_Android_id = "YOUR_UMENG_APPKEY_CN_ANDROID";

        public const string n_EN_iphone_id = "YOUR_UMENG_APPKEY_EN_IPHONE";
        public const string n_EN_iPad_id = "YOUR_UMENG_APPKEY_EN_IPAD";
        public const string n_EN_Android_id = "YOUR_UMENG_APPKEY_EN_ANDROID";

        /// <summary>
        /// Declared as a long, unlike the string ids below, so callers must convert it to a string
        /// before passing it on.
        /// </summary>
        public const long QQ_AppID = 0;
        public const string QQ_Key = "YOUR_QQ_APP_KEY";

        public const string Wechat_AppID = "YOUR_WECHAT_APP_ID";
        public const string Wechat_Key = "YOUR_WECHAT_APP_SECRET";

        public const string Sina_AppID = "YOUR_SINA_APP_KEY";
        public const string Sina_Key = "YOUR_SINA_APP_SECRET";

        public const string Facebook_AppID = "YOUR_FACEBOOK_APP_ID";
        public const string Facebook_Key = "";
        public const string Facebook_Name = "Driving School 3D";

        public const string Twitter_AppID = "YOUR_TWITTER_CONSUMER_KEY";
        public const string Twitter_Key = "YOUR_TWITTER_CONSUMER_SECRET";
    }
}
