// Stand-in for the SuperAwesome SDK's tv.superawesome.common namespace: src only imports it.
namespace tv.superawesome.common
{
    internal static class CommonPlaceholder
    {
    }
}
