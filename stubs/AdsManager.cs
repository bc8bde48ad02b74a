// Stand-in for the AdMob rewarded and full-screen ads manager (ad service): no ad is ever available,
// so a reward is never granted and the game's ads error panel opens instead.
using UnityEngine;

public class AdsManager
{
    public static AdsManager Instance = new AdsManager();

    public void ShowRewardAds(int rewardNumber)
    {
        Debug.Log("No rewarded ad available: " + rewardNumber);
        Object.FindObjectOfType<GameManager>().OpenAdsErrorPanel();
    }

    public void ShowAdmobFullBanner()
    {
        Debug.Log("No full-screen ad available");
    }
}
