namespace XQPlugins
{
    /// <summary>
    /// The share platforms, in the order the native Umeng side numbers them.
    /// </summary>
    public enum SocialType
    {
        ALI,
        Wechat,
        WechatMoments,
        WechatFavorite,
        QQ,
        Qzone,
        Tencent,
        Sina,
        Renren,
        DouBan,
        Facebook,
        Twitter
    }
}
