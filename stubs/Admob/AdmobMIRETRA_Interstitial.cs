// Stand-in for the ad plug-in's interstitial (ads are not served here): it keeps an ad loaded or shown, never a real ad.
using UnityEngine;

public class AdmobMIRETRA_Interstitial
{
	public static bool loaded;
	public static int shownCount;

	public static bool _isAdLoaded()
	{
		return loaded;
	}

	public static void _loadInterstitialAd()
	{
		loaded = true;
	}

	public static void _showInterstitialImmediately()
	{
		if (loaded)
		{
			shownCount++;
			loaded = false;
			Debug.Log("Interstitial ad shown (placeholder)");
		}
	}
}
