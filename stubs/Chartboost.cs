// Stand-in for the Chartboost ad SDK: it shows no ad; it prints one line for each it would show.
using System;

namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string location;
        CBLocation(string location) { this.location = location; }
        public static readonly CBLocation GameOver = new CBLocation("Game Over");
        public static readonly CBLocation MainMenu = new CBLocation("Main Menu");
        public override string ToString() => location;
    }

    public static class Chartboost
    {
        public static void showInterstitial(CBLocation location) => Console.WriteLine("[Chartboost] interstitial ad at " + location);
        public static void showMoreApps(CBLocation location) => Console.WriteLine("[Chartboost] more games at " + location);
    }
}
