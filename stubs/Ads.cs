// Stand-ins for the ad services AppCCloud, GameFeatUnity and AidManager: each prints what would be shown.
using System;

public class AppCCloud
{
	public AdView Ad = new AdView();

	public AppCCloud SetMK_iOS(string mediaKey)
	{
		return this;
	}

	public AppCCloud Start()
	{
		return this;
	}

	public class AdView
	{
		public void OpenAdView()
		{
			Console.WriteLine("ad: appC ad view");
		}
	}
}

public class GameFeatUnity
{
	public void loadGF()
	{
		Console.WriteLine("ad: GameFeat");
	}
}

public class AidManager
{
	public static AidManager Instance = new AidManager();

	public void callAid()
	{
		Console.WriteLine("ad: interstitial");
	}
}
