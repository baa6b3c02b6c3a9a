// Stand-in for the ad plug-in's banner (ads are not served here): it only keeps the banner shown or hidden, never a real ad.
using UnityEngine;

public class AdmobMIRETRA
{
	public static bool bannerShown;

	public static void _showBanner()
	{
		bannerShown = true;
	}

	public static void _hideBanner()
	{
		bannerShown = false;
	}
}
