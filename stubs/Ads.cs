// Stand-ins for the ad services: no ad network is reached; each call prints the ad it would show.
using System;
using System.Runtime.CompilerServices;

public class AdsManager
{
	public static AdsManager Instance = new AdsManager();

	void Show([CallerMemberName] string method = null)
	{
		Console.WriteLine("ad: " + method);
	}

	public void Nativealargedestroy() { Show(); }
	public void nativeaddLarge() { Show(); }
	public void PauseAd_Unity_Heyzapp_admob_applovin_Startapp() { Show(); }
	public void CompleteAd_Unity_Admob_Applovin_StartAppIntertitial() { Show(); }
	public void FailAd_Heyzapp_Admob_Unity_Applovin_Startapp() { Show(); }
	public void ShowApplovinStartapp() { Show(); }
	public void ShowBannerAtTop() { Show(); }
	public void HideBanner() { Show(); }
	public void ShowInterstitial() { Show(); }
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		static bool loaded;

		public static void loadAd()
		{
			loaded = true;
		}

		// Shows the loaded ad and takes the back press, or leaves the press to the caller when none is loaded.
		public static bool onBackPressed(string name)
		{
			if (!loaded)
				return false;
			loaded = false;
			Console.WriteLine("ad: onBackPressed");
			return true;
		}
	}
}

namespace GoogleMobileAds.Api
{
}
