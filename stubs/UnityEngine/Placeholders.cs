// Stand-in for engine namespaces that the game's scripts only name in a using directive.
namespace UnityEngine.SocialPlatforms
{
    internal class Placeholder
    {
    }
}
