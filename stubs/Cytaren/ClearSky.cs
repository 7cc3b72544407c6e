// Stand-in for the republisher's ad layer namespace ClearSky: src only imports it.
namespace ClearSky
{
    internal static class ClearSkyPlaceholder
    {
    }
}
