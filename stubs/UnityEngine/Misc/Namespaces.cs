// Stand-in for the Unity namespaces src only imports (UnityEngine.Rendering, UnityEngine.iOS, UnityEngine.Analytics).
namespace UnityEngine.Rendering
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace UnityEngine.iOS
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace UnityEngine.Analytics
{
    internal static class NamespacePlaceholder
    {
    }
}
