using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.UI;

/// <summary>
/// Menu handler for rewarded videos; TypeRewardAuto picks the reward: 1 coins, 2 vehicle, 3 level
/// unlock progress.
/// </summary>
public class AppodealUniversal : MonoBehaviour, IRewardedVideoAdListener
{
    public PlayerSelection playerSelection;
    public int TypeRewardAuto;
    public int Counts;
    public GameObject ImageBlocked;
    public GameObject GameLoad2;
    public Text TextCounts;

    // Use this for initialization
    void Start()
    {
        Appodeal.setRewardedVideoCallbacks(this);

        // "Lev2" equal to 1 means level 2 is unlocked and its lock image is hidden.
        if (PlayerPrefs.GetInt("Lev2") == 1)
        {
            ImageBlocked.SetActive(false);
        }
    }

    public void OnGoLoadLevel(int numlev)
    {
        // Only an unlocked level opens the loader object.
        if(PlayerPrefs.GetInt("Lev" + numlev) == 1)
        {
            GameLoad2.SetActive(true);
        }
    }

    /**
     * Called when video is loaded and ready to be displayed
     * isPrecache is false if video is loaded normally 
     **/
    public void onRewardedVideoLoaded(bool isPrecache)
    {
        print("Video loaded");
    }

    /**
     * Called when RewardedVideo failed to load
     **/
    public void onRewardedVideoFailedToLoad()
    {
        print("Video failed");
    }

    /**
     * Called when RewardedVideo is shown
     * Deprecated: please use onRewardedVideoFinished and onRewardedVideoClosed instead
     **/
    public void onRewardedVideoShown()
    {

        // This duplicates onRewardedVideoFinished; resetting TypeRewardAuto to 0 means only the
        // first callback grants the reward.
        if (TypeRewardAuto == 1)
        {
            int coins = GameData.LoadCoin();
            GameData.SaveCoin(coins + 250);
            TypeRewardAuto = 0;
        }

        if(TypeRewardAuto == 2)
        {
            // Marks vehicle slot 2 as owned, the key checked by PlayerSelection when SelectCount
            // is 1.
            GameData.SavePlayerPref(2, 1);
            playerSelection.ButtonReward.SetActive(false);
            playerSelection.SelectBtn.SetActive(true);
            TypeRewardAuto = 0;
        }

        if (TypeRewardAuto == 3)
        {
            // Counts is not saved, so the three views for level 2 must happen in one session.
            Counts = Counts + 1;
            TextCounts.text = "x" + Counts;
            if (Counts >= 3)
            {
                PlayerPrefs.SetInt("Lev2", 1);
                ImageBlocked.SetActive(false);
            }
            TypeRewardAuto = 0;
        }
    }

    /**
     * Called when RewardedVideo is closed by user
     **/
    public void onRewardedVideoClosed(bool finished)
    {
        print("Video closed");
    }

    /**
     * Called when RewardedVideo is expired. It is time interval on load complete call to show. (Default value is 1h)
     **/
    public void onRewardedVideoExpired()
    {
        // Video expired, please load again
    }

    /**
     * Called when RewardedVideo is watched to the end
     **/
    public void onRewardedVideoFinished(double amount, string name)
    {

        // Same grants as onRewardedVideoShown; whichever callback runs first clears the type.
        if (TypeRewardAuto == 1)
        {
            int coins = GameData.LoadCoin();
            GameData.SaveCoin(coins + 250);
            TypeRewardAuto = 0;
        }

        if (TypeRewardAuto == 2)
        {
            GameData.SavePlayerPref(2, 1);
            playerSelection.ButtonReward.SetActive(false);
            playerSelection.SelectBtn.SetActive(true);
            TypeRewardAuto = 0;
        }

        if (TypeRewardAuto == 3)
        {
            Counts = Counts + 1;
            TextCounts.text = "x" + Counts;
            if (Counts >= 3)
            {
                PlayerPrefs.SetInt("Lev2", 1);
                ImageBlocked.SetActive(false);
            }
            TypeRewardAuto = 0;
        }
    }

        /// <summary>
        /// The type must be set before show so the callback knows what to grant.
        /// </summary>
        public void OnGoReward(int type)
        {
            TypeRewardAuto = type;
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
    
}
