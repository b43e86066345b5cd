// Stand-in for the ConsoliAds ad SDK: no ad is shown; each request is logged with its index.
using UnityEngine;

public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();

    public void initialize(bool userConsent) => Debug.Log("ads: initialize");

    public void ShowInterstitial(int index) => Debug.Log("ads: interstitial " + index);
}
