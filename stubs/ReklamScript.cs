// Stand-in for the ad helper: no ad service; each call prints which ad was asked for.
public static class ReklamScript
{
    public static void BannerGoster()
    {
        System.Console.WriteLine("ad: banner");
    }

    public static void InsterstitialGoster()
    {
        System.Console.WriteLine("ad: interstitial");
    }
}
