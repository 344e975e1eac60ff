// Stands in for the plug-ins the scripts only name in `using` lines (Master Audio, Simple Scroll-Snap, and a
// Security namespace): nothing in them is used. An empty namespace does not reach another assembly, so each holds
// one internal type that makes it exist for the game's build.
namespace DarkTonic.MasterAudio
{
    internal static class NamespaceAnchor { }
}

namespace DanielLochner.Assets.SimpleScrollSnap
{
    internal static class NamespaceAnchor { }
}

namespace Security
{
    internal static class NamespaceAnchor { }
}
