/*
 * Shows Unity Ads placements unless the "AdRemove" pref is 1, and sets PlayManager.AdAvailable to
 * whether an ad was ready. A button first calls buttonIndexShow, which stores its index in the
 * "btnindex" pref. When a rewarded ad finishes, HandleShowResult reads that pref back to choose
 * the reward, so the index must be set before ShowRewardedAd. Skipped ads give nothing, and failed
 * ones show PlayManager's no-ads notice.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class UnityAdsExample : MonoBehaviour
{
	public static UnityAdsExample instance;
	int totalCash;
	public static bool iscontinueads;
	public int buttonIndex;
	// Use this for initialization
	private void Awake()
	{
		instance = this;
	}
	public void ShowRewardedAd()
	{
		if (PlayerPrefs.GetInt("AdRemove")!=1)
		{
			if (Advertisement.IsReady(placementId: "rewardedVideo"))
			{
				PlayManager.instance.AdAvailable = true;
				ShowOptions options = new ShowOptions
				{
					resultCallback = HandleShowResult
				};
				// The reward is granted later in HandleShowResult, not here.
				Advertisement.Show("rewardedVideo", options);
			}
			else
			{
				PlayManager.instance.AdAvailable = false;
			}
		}
	}
	public void SkipableVideo()
	{
		if (PlayerPrefs.GetInt("AdRemove") != 1)
		{
			if (Advertisement.IsReady())
			{
				PlayManager.instance.AdAvailable = true;
				try
				{
					// Shows the default placement with no callback, so this path grants no reward.
					Advertisement.Show();
				}
				catch (System.Exception ex)
				{
					Debug.Log(ex.Message);
				}
			}
			else
			{
				PlayManager.instance.AdAvailable = false;
			}
		}
	}
	public void buttonIndexShow(int index)
	{
		buttonIndex = index;
		// Stored in prefs rather than only the field, because HandleShowResult reads the pref.
		PlayerPrefs.SetInt("btnindex", index);
	}
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				// Index 0 adds 200 to the "MyMoney" pref and index 1 adds 500, then each calls
				// GetGold.
				if (PlayerPrefs.GetInt("btnindex") == 0)
				{
					PlayerPrefs.SetInt("MyMoney", PlayerPrefs.GetInt("MyMoney") + 200);
					PlayManager.instance.GetGold();
				}
				if (PlayerPrefs.GetInt("btnindex") == 1)
				{
					PlayerPrefs.SetInt("MyMoney", PlayerPrefs.GetInt("MyMoney") + 500);
					PlayManager.instance.GetGold();
				}
				if (PlayerPrefs.GetInt("btnindex") == 2)
				{
					// Sets the slider to half its maximum, e.g. max 100 gives 50, then resumes
					// play.
					PlayManager.instance.GoodsDamageSlider.value = PlayManager.instance.GoodsDamageSlider.maxValue / 2;
					PlayManager.instance.ExitToGame();
					UIAnimation.instance.HealthPageOpen(false);
				}
				if (PlayerPrefs.GetInt("btnindex") == 3)
				{
					// Adds one to minutes and also sixty to seconds; index 6 does the same without
					// calling ExitToGame.
					TImerScript.instance.minutes = TImerScript.instance.minutes + 1;
					TImerScript.instance.seconds = TImerScript.instance.seconds + 60;
					TImerScript.instance.startCounter = true;
					PlayManager.instance.ExitToGame();
					UIAnimation.instance.TimeOutPageOpen(false);
				}
				if (PlayerPrefs.GetInt("btnindex") == 4)
				{
					PlayManager.instance.TotalRev._rewards = PlayManager.instance.TotalRev._rewards * 2;
					PlayManager.instance.JobBonus.doubleReward = true;
					PlayManager.instance.TimeBonus.doubleReward = true;
					PlayManager.instance.DistBonus.doubleReward = true;

					// Rounds the earned rewards to a whole number through "f0" text, e.g. 120.6
					// becomes "121", before adding it to Gold and saving it as "MyMoney".
					PlayManager.instance.Gold = PlayManager.instance.Gold + int.Parse(PlayManager.instance.TotalRev._earnedRewards.ToString("f0"));
					PlayerPrefs.SetInt("MyMoney", PlayManager.instance.Gold);
					PlayManager.instance.DoubleClaim.interactable = false;
				}
				if (PlayerPrefs.GetInt("btnindex") == 5)
				{
					UIAnimation.instance.FallPageOpen(false);
				}
				if (PlayerPrefs.GetInt("btnindex") == 6)
				{
					TImerScript.instance.minutes = TImerScript.instance.minutes + 1;
					TImerScript.instance.seconds = TImerScript.instance.seconds + 60;
					TImerScript.instance.startCounter = true;
					UIAnimation.instance.TimeOutPageOpen(false);
				}
				if (PlayerPrefs.GetInt("btnindex") == 7)
				{
					UIAnimation.instance.HealthPageOpen(false);
				}
				if (PlayerPrefs.GetInt("btnindex") == 8)
				{
					UIAnimation.instance.WorkerPageOpen(false);
				}
				if (PlayerPrefs.GetInt("btnindex") == 9)
				{
					PlayManager.instance.DoubleClaim.interactable = false;
					// Doubles in place, e.g. 150 becomes 300; level completion already paid 150, so
					// the other 150 is added to Gold.
					OffroadManager.Instance.TotalCash = OffroadManager.Instance.TotalCash * 2;
					PlayManager.instance.Gold = PlayManager.instance.Gold + (int)(OffroadManager.Instance.TotalCash / 2);
					PlayManager.instance.SetGold();
					OffroadManager.Instance.CashText.text = OffroadManager.Instance.CashText.text + " X 2";
					OffroadManager.Instance.TimeBonusText.text = OffroadManager.Instance.TimeBonusText.text + " X 2";
					OffroadManager.Instance.TotalCashText.text = OffroadManager.Instance.TotalCash.ToString("f0");


				}
				if (PlayerPrefs.GetInt("btnindex") == 10)
				{
					// Index 10 adds 100 to the fuel percentage before calling CheckAfterAd.
					FuelSystem.instance.FuelPercentageAdd(100f);
					FuelSystem.instance.CheckAfterAd();
				}
				if (PlayerPrefs.GetInt("btnindex") == 11)
				{
				}
				break;
			case ShowResult.Skipped:
				Debug.Log("The ad was skipped before reaching the end.");
				break;
			case ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				PlayManager.instance.NoAdsAvailableActive(true);
				break;
		}
	}
	/// <summary>
	/// Only records the flag in the static iscontinueads; nothing here shows an ad.
	/// </summary>
	public void ContinueLevel(bool isContinueBtn)
	{
		iscontinueads = isContinueBtn;
	}
	public void FreeCashMenu()
	{
		// Checks "NoAds", a different key from the "AdRemove" one that ShowRewardedAd also checks.
		if (PlayerPrefs.GetInt("NoAds") == 1)
			return;
		ShowRewardedAd();
	}
}
