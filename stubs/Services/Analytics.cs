// Stands in for Unity Analytics (UnityEngine.Analytics), which the scripts only name in a `using` line. An empty
// namespace does not reach another assembly, so it holds one internal type.
namespace UnityEngine.Analytics
{
    internal static class NamespaceAnchor { }
}
