// Stand-in for UnityEngine.SocialPlatforms.ISocialPlatform (Unity 4): the social platform namespace that the game imports; nothing of it is called.
namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
    }
}
