/*
 * Creates a top smart banner at start, loads it and keeps it hidden; ShowBanner and hideBanner
 * toggle it, switching TopUI and Currencies off while the banner is visible and back on
 * afterwards.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobController : MonoBehaviour {

    BannerView ADBV;
    AdRequest request;
    public GameObject TopUI;
    public GameObject Currencies;

    void Start () 
    {
        ADBV = new BannerView("YOUR_ADMOB_BANNER_UNIT_ID", AdSize.SmartBanner, AdPosition.Top);
        request = new AdRequest.Builder().Build();
        ADBV.LoadAd(request);
        ADBV.Hide();
    }

    void Update () 
    {
	
	}

    public void ShowBanner()
    {
        ADBV.Show();
        TopUI.SetActive(false);
        Currencies.SetActive(false);
    }

    public void hideBanner()
    {
        ADBV.Hide();
        TopUI.SetActive(true);
        Currencies.SetActive(true);
    }
}
