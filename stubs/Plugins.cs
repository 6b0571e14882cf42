// Stand-ins for the Realistic Car Controller asset (no car physics), Google Analytics, AdMob and Unity Ads (no
// network): a logged screen or a shown ad is a printed line.
using System;

public class RCCCarControllerV2 : UnityEngine.MonoBehaviour {
	public float motorInput, engineRPM;
	public bool steeringWheelControl;
}

public class GoogleAnalytics {
	public static GoogleAnalytics instance = new();
	public void LogScreen (string title) => Console.WriteLine("Screen: " + title);
}

public class AdmobAd {
	static AdmobAd instance = new();
	bool loaded;
	public static AdmobAd Instance () => instance;
	public void LoadInterstitialAd (bool hidden) => loaded = true;

	public void ShowInterstitialAd () {
		if (loaded) Console.WriteLine("Interstitial ad shown");
		loaded = false;
	}
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool initialized;
		/// <summary>
		/// Always true here, whatever the platform, unlike Unity Ads.
		/// </summary>
		public static bool isSupported => true;
		public static void Initialize (string gameId) => initialized = true;
		public static bool IsReady () => initialized;
		public static void Show () => Console.WriteLine("Video ad shown");
	}
}
