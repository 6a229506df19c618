// Stand-in for UnityEngine.SocialPlatforms: the namespace only; nothing in it is called.
namespace UnityEngine.SocialPlatforms
{
}
