// Stand-in for engine namespaces that the game's scripts only name in a using directive.
namespace UnityEngine.Networking
{
    internal class Placeholder
    {
    }
}

namespace UnityEngine.Rendering
{
    internal class Placeholder
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    internal class Placeholder
    {
    }
}
