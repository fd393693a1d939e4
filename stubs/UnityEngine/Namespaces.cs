// A stand-in for the Unity engine (and the Facebook SDK), written for running this code outside the engine:
// namespaces that the game names in `using` lines but takes nothing from.
namespace Facebook.Unity
{
    // Only exists so that the namespace exists for the game's `using` lines.
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.SceneManagement
{
    // Only exists so that the namespace exists for the game's `using` lines.
    internal static class NamespaceMarker
    {
    }
}
