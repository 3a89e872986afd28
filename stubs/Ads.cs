// Stand-ins for the two ad plug-ins, DorbeVan and TeldetixAli: they show no ads and print where the
// game asks for one.
using System;

public static class DorbeVan
{
	public enum TeldetixAdPostion { Bottom, BopMedium, BopTop, Top, ManualPostion }

	public static void ShowAddBanner (TeldetixAdPostion position)
	{
		Console.WriteLine ("ad banner " + position);
	}

	public static void ShowInterstitial ()
	{
		Console.WriteLine ("ad interstitial");
	}

	public static void ShowUnityAd ()
	{
		Console.WriteLine ("ad unity");
	}
}

public static class TeldetixAli
{
	public enum TeldetixAdPostion { BOTTOM_CENTER }

	public static void ShowAddBanner (TeldetixAdPostion position)
	{
		Console.WriteLine ("ad banner " + position);
	}

	public static void ShowInterstitial ()
	{
		Console.WriteLine ("ad interstitial");
	}
}
