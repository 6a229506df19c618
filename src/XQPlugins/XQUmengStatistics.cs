/*
 * Singleton analytics bridge. On Awake it chooses the app keys by XQPluginsConfig.nLanguage and
 * initialises the native SDK with the Android key. After that, each public method forwards one
 * event to AndroidHandle.Call under a fixed native method name. The onEvent overloads all end in
 * either the plain or the labelled native call: the int overload converts its label to a string
 * first. The level methods send levels one-based while callers pass them zero-based. The nested
 * GameItem and UMengKey structs only group constant strings for item names and event ids.
 */
using System;
using UnityEngine;

namespace XQPlugins
{
	public class XQUmengStatistics : MonoBehaviour
	{
		/// <summary>
		/// Holds constants only and is used as a named group of item-name strings, never as a
		/// value.
		/// </summary>
		public struct GameItem
        {
			public const string nContinue = "继续";
			public const string nUnLockLevel = "解锁关卡";
        }

		public struct UMengKey
        {
            public const string nKeyMediaUnLock = "MediaUnLock";
            public const string nKeyMediaRelive = "MediaRelive";
        }

        /// <summary>
        /// The explicit numbers are what gets sent as the channel id. GameAnalytics_Pay always uses
        /// AppStore_Or_GooglePlay (1).
        /// </summary>
        public enum PayChannel
        {
            AppStore_Or_GooglePlay = 1,
            YiJie = 21,
            YiJie_360 = 22,
            YiJie_MM = 23,
        }

        private static XQUmengStatistics _instance;

        /// <summary>
        /// Unlike the other singletons here, Awake does not assign _instance; only this getter
        /// does, creating the GameObject on first access.
        /// </summary>
        public static XQUmengStatistics instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject("XQUmengStatistics").AddComponent<XQUmengStatistics>();
                }
                // This runs on every access, not only at creation. It keeps the component's
                // GameObject alive across scene loads.
                DontDestroyOnLoad(_instance);
                return _instance;
            }
        }

        void Awake()
        {
            // The EN keys are the defaults, and all three switch to CN when nLanguage is CN, so
            // the language must be set before first access.
            String iphone = XQUmengConfig.n_EN_iphone_id;
            String ipad = XQUmengConfig.n_EN_iPad_id;
            String android = XQUmengConfig.n_EN_Android_id;
            if (XQPluginsConfig.nLanguage == XQPluginsConfig.ConfigLanguage.CN)
            {
                iphone = XQUmengConfig.n_CN_iphone_id;
                ipad = XQUmengConfig.n_CN_iPad_id;
                android = XQUmengConfig.n_CN_Android_id;
            }
            // Only the Android key is passed to the native initialisation.
            AndroidHandle.Call("UM_Init", android);
        }

        /**
         * 此接口专用于统计普通的点击等自定义事件的次数
         * @param eventId	 网站上创建的事件ID
         */
        public void onEvent(String eventId)
        {
            Debug.Log("eventID:" + eventId);
            AndroidHandle.Call("UM_OnEvent", eventId);
        }

        /**
         * 此接口用于统计带Int型参数的自定义事件的次数（允许重复计数）,可以简单理解为，key:value  用className:coinCount（金币个数）来举例
         * @param eventId	 网站上创建的事件ID
         * @param label	 	 自定义事件的标签属性
         */
        public void onEvent(String eventId, int label)
        {
            // The int is turned into its decimal text, so 25 becomes the label "25", then routed
            // through the string overload.
            String value = System.Convert.ToString(label);
            onEvent(eventId, value);
        }

        /**
         * 此接口用于统计带String类型参数的自定义事件的次数（允许重复计数）
         * @param eventId	 网站上创建的事件ID
         * @param label	 	 自定义事件的标签属性
         */
        public void onEvent(String eventId, String label)
        {
            Debug.Log("eventID:" + eventId + " label:" + label);
            AndroidHandle.Call("UM_OnEventWithLabel", eventId, label);
        }

        /// <summary>
        /// 让玩家充值，用真实货币购买游戏币。
        /// </summary>
        /// <param name="price">充值的所使用的真实货币金额,按照人民币计算,单位:元(CNY).</param>
        /// <param name="coin">充值金额对应的游戏内虚拟币数量</param>
        public void GameAnalytics_Pay(float price, int coin)
        {
            // The channel is fixed to 1, so every purchase is reported under
            // AppStore_Or_GooglePlay.
            int channel = (int)PayChannel.AppStore_Or_GooglePlay;
            AndroidHandle.Call("UM_gamePay", price, channel, coin);
        }

        /// <summary>
        /// 玩家支付游戏币购买道具
        /// </summary>
        /// <param name="item">购买的道具名称</param>
        /// <param name="amount">道具数量</param>
        /// <param name="price">购买道具单价</param>
        public void GameAnalytics_Buy(string item, int amount, int price)
        {
            // The item name, quantity and unit price are passed through unchanged.
            AndroidHandle.Call("UM_gameBuy", item, amount, price);
        }

        /// <summary>
        /// 游戏中玩家使用道具
        /// </summary>
        /// <param name="item">使用的道具名称</param>
        /// <param name="amount">道具数量</param>
        /// <param name="price">购买道具单价</param>
        public void GameAnalytics_Use(string item, int amount, int price)
        {
            // Same argument shape as GameAnalytics_Buy, reported under a different native event.
            AndroidHandle.Call("UM_gameUse", item, amount, price);
        }

        /// <summary>
        /// 奖励用户获得虚拟币。应用在即时战略游戏中，表示用户通过战斗等方式获得的虚拟币奖励；应用在角色扮演等游戏中，表示用户通过做任务玩法来获得虚拟币奖励
        /// </summary>
        /// <param name="coin">奖励发放的游戏币数量</param>
        /// <param name="channel">游戏赠送玩家游戏币的原因， 或列举的通道</param>
        public void GameAnalytics_Bonus(int coin, int channel)
        {
            // coin and channel are forwarded unchanged; the channel is whatever number the caller
            // supplies.
            AndroidHandle.Call("UM_gameBonus", coin, channel);
        }

        /// <summary>
        /// 开始关卡
        /// </summary>
        /// <param name="level">关卡</param>
        public void GameAnalytics_StartLevel(int level)
        {
            // The zero-based level is converted to one-based text before sending.
            String nlevel = LevelToString(level);
            AndroidHandle.Call("UM_gameStartLevel", nlevel);
        }

        /// <summary>
        /// 完成关卡
        /// </summary>
        /// <param name="level">关卡</param>
        public void GameAnalytics_FinishLevel(int level)
        {
            // Uses the same one-based conversion as StartLevel, so start, finish and fail events
            // for one level share the same label.
            String nlevel = LevelToString(level);

            AndroidHandle.Call("UM_gameFinishLevel", nlevel);
        }

        /// <summary>
        /// 失败关卡
        /// </summary>
        /// <param name="level">关卡</param>
        public void GameAnalytics_FailLevel(int level)
        {
            // Same one-based label as StartLevel, so a failure matches its start event.
            String nlevel = LevelToString(level);

            AndroidHandle.Call("UM_gameFailLevel", nlevel);
        }

        private string LevelToString(int level)
        {
            // Concatenating with string.Empty turns the int into text, so level 0 becomes "1" and
            // level 9 becomes "10".
            return string.Empty + (level + 1);
        }

	}
}
