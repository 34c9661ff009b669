// Stand-in for the ad service: no ad network is reached here, so it shows no ad and never grants a reward.
using UnityEngine;

public enum AdsPageType { BlankPage }
public enum GTARewardType { videoRewardCoins }

public class GirlGameConfigs : Object
{
	public static GirlGameConfigs mee = new GirlGameConfigs();

	public void showRotationAds(int index, AdsPageType page, bool show) => Debug.Log("ads: no rotation ad shown (" + page + ")");
	public void showAnyRewardedVideo(GTARewardType reward) => Debug.Log("ads: no rewarded video shown, no " + reward);
}
