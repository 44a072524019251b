// Stands in for the mobile ads plug-in's banner: it shows nothing and prints when it is shown or hidden.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize ();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class BannerView
	{
		public bool shown;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) { }

		public void LoadAd (AdRequest request) { }

		public void Show ()
		{
			shown = true;
			Console.WriteLine ("Banner shown");
		}

		public void Hide ()
		{
			shown = false;
			Console.WriteLine ("Banner hidden");
		}
	}
}
