/*
 * The namespace CalneNorWrapper imports; it holds nothing the game uses.
 */
namespace CalneNor.Ads.Canvas
{
    internal class Placeholder
    {
    }
}
