// Stand-in for the AdMob plugin: a request makes one interstitial ready, and showing uses it up.
namespace Prime31
{
	public static class AdMobAndroid
	{
		public static bool ready;
		public static int requests, shown;
		public static bool isInterstitialReady() => ready;
		public static void requestInterstitial(string unitId) { requests++; ready = true; }
		public static void displayInterstitial()
		{
			if (!ready) return;
			shown++;
			ready = false;
		}
	}
}
