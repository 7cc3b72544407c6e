// Stand-in for the republisher's ad layer Hud: the big-banner flag.
public static class Hud
{
    public static bool CanshowBigBanner;
}
