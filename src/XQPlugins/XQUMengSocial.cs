/*
 * Singleton that registers social-sharing platform credentials with the native side when it wakes,
 * then forwards share requests to it. Which platforms get registered depends on
 * XQPluginsConfig.nLanguage at the moment Awake runs: CN registers QQ, Wechat and Sina, and any
 * other language registers Facebook and Twitter. Changing the language afterwards does not
 * register the other set. Each platform crosses to native code as the int value of SocialType
 * together with its app id and key from XQUmengConfig.
 */
using UnityEngine;

namespace XQPlugins
{
	public class XQUMengSocial : MonoBehaviour
	{
	    private static XQUMengSocial _instance;

	    /// <summary>
	    /// First access creates a GameObject with this component. Awake, which runs at once, does
	    /// the platform registration.
	    /// </summary>
	    public static XQUMengSocial instance {
	        get {
	            if (_instance == null) {
	                _instance = new GameObject("XQUMengSocial").AddComponent<XQUMengSocial>();
	            }
	            return _instance;
	        }
	    }

	    void Awake()
	    {
	        _instance = this;
	        DontDestroyOnLoad(gameObject);

		    // 初始化Social相应平台的appId和appKey
		    // 各个平台填写、申请的信息请参考：http://dev.umeng.com/social/ios/integration#3
            if (XQPluginsConfig.nLanguage == XQPluginsConfig.ConfigLanguage.CN)
            {
			    // QQ_AppID is a long, unlike the other ids, so it is converted with ToString to
			    // match the string arguments.
			    AndroidHandle.Call("UM_initSocial", (int)SocialType.QQ, XQUmengConfig.QQ_AppID.ToString(), XQUmengConfig.QQ_Key);
			    AndroidHandle.Call("UM_initSocial", (int)SocialType.Wechat, XQUmengConfig.Wechat_AppID, XQUmengConfig.Wechat_Key);
			    AndroidHandle.Call("UM_initSocial", (int)SocialType.Sina, XQUmengConfig.Sina_AppID, XQUmengConfig.Sina_Key);
            }
            else
            {
                AndroidHandle.Call("UM_initSocial", (int)SocialType.Facebook, XQUmengConfig.Facebook_AppID, XQUmengConfig.Facebook_Key);
                AndroidHandle.Call("UM_initSocial", (int)SocialType.Twitter, XQUmengConfig.Twitter_AppID, XQUmengConfig.Twitter_Key);
            }
	    }

	    //ios --> Sina   Android -->yx
		public void openShare(string message, bool ingame = false)
		{
			Debug.Log("openShare:" + message);
		    // The platform argument is always SocialType.QQ here, whatever the language. Use
		    // openShareWithType to choose the platform.
		    AndroidHandle.Call("UM_share", (int)SocialType.QQ, message);
		}

		//ios --> Sina   Android -->yx
        //socialType:
        //ALI:支付宝 Wechat:微信 WechatMoments：微信朋友圈 WechatFavorite：微信收藏 QQ：手机QQ Qzone：QQ空间 Tencent：腾讯微博 Sina:新浪微博
        //Renren：人人网 DouBan：豆瓣 Facebook：Facebook Twitter：Twitter
		public void openShareWithType(SocialType socialType, string message)
		{
			Debug.Log("openShareWithType:" + socialType + " message:" + message);
            // The native bridge receives the platform as the enum's int value, so SocialType
            // numbering must match what the native side expects.
            int int_socialType = (int)socialType;
			AndroidHandle.Call("UM_shareWithType",int_socialType,message);
		}

        void callback_shareScucess(string type)
        {

        }
	}
}
