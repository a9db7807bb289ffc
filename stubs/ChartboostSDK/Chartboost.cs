// Plain stand-in for the ad service's SDK, which can't be had here: it shows no ads, but records each
// interstitial that the game caches or shows and prints a line for it.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation GameOver = new CBLocation("Game Over");

		readonly string name;

		CBLocation(string name) { this.name = name; }

		public override string ToString() { return name; }
	}

	public static class Chartboost
	{
		public static readonly List<CBLocation> Cached = new List<CBLocation>();
		public static readonly List<CBLocation> Shown = new List<CBLocation>();

		public static void cacheInterstitial(CBLocation location)
		{
			Cached.Add(location);
			Console.WriteLine("Ad stand-in: interstitial cached for " + location);
		}

		public static void showInterstitial(CBLocation location)
		{
			Shown.Add(location);
			Console.WriteLine("Ad stand-in: interstitial shown for " + location);
		}
	}
}
