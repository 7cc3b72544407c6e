// Stand-in for Unity's LOD and Gizmos: src only declares an LOD field and imports Gizmos by name; nothing is drawn.
namespace UnityEngine
{
    public struct LOD
    {
    }

    public static class Gizmos
    {
    }
}
