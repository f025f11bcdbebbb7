/*
 * Vehicle selection screen: left and right buttons step a static index through Players, showing
 * the matching vehicle and Properties panel. Ownership lives in GameData under key index+1, where
 * 1 means owned. SetStatus switches between the price-and-buy view and the select view, and saves
 * the shown index once that vehicle is owned. BuyButton spends prices[index] coins to unlock a
 * vehicle. Vehicle 2 can also be unlocked by a rewarded video, whose button shows only on index 1.
 */
using UnityEngine;

public class PlayerSelection : MonoBehaviour {

    public static int SelectCount;
    private int maxSelectCount;

    public GameObject leftBtn;
    public GameObject rightBtn;

    AudioSource audioSource;
    public AudioClip buttonSound;

    public GameObject[] Players;
    public GameObject[] Properties;
    public int[] prices;
    public GameObject SelectBtn;
    public GameObject buyButton;

    public GameObject NotEnoughCoinDlg;
    public UnityEngine.UI.Text buyText;
    public UnityEngine.UI.Text coinsText;
    public GameObject weaponsObject;

    public GameObject ButtonReward;
    public int GoRew;

    // Use this for initialization
    void Start () {

        // An interstitial is shown on entry unless ADS_Stop holds a nonzero value.
        if(PlayerPrefs.GetInt("ADS_Stop") == 0)
        {
            AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
        }
        
        // Reset on every Start even though it is static, so the screen always opens on the first
        // vehicle.
        SelectCount = 0;
        maxSelectCount = Players.Length - 1;


        if(GetComponent<AudioSource>())
        audioSource = GetComponent<AudioSource>();

        SetStatus();
        
    }
	
	// Update is called once per frame
	void Update () {

    // Arrows hide at the ends: at index 0 only right shows, and at maxSelectCount only left shows.
    if (SelectCount == 0)
    {
      leftBtn.SetActive(false);
    }
    else
    {
      if (!leftBtn.activeSelf)
      {
        leftBtn.SetActive(true);
      }
    }

    if (SelectCount == maxSelectCount)
    {
      rightBtn.SetActive(false);
    }
    else
    {
      if (!rightBtn.activeSelf)
      {
        rightBtn.SetActive(true);
      }
    }

}

    public void SelectionBtn(string direction)
    {
        if (direction == "left")
            SelectCount--;

        else if (direction == "right")
            SelectCount++;

        // The reward button is tied to key 2, which the rewarded video handler sets.
        if(SelectCount == 1)
        {
            if(GameData.LoadPlayerPrefs(2) == 1)
            {
                ButtonReward.SetActive(false);
            }
            else
            {
                ButtonReward.SetActive(true);
            }
        }
        else
        {
            ButtonReward.SetActive(false);
        }

        if (SelectCount < 0)
            SelectCount = 0;

        else if (SelectCount > maxSelectCount)
            SelectCount = maxSelectCount;



        // Properties must be at least as long as Players, since both are indexed by i.
        for (int i = 0; i < Players.Length; i++)
        {
            if (SelectCount == i)
            {
                Players[i].SetActive(true);
                Properties[i].SetActive(true);
            }
            else if (SelectCount != i)
            {
                Players[i].SetActive(false); 
                Properties[i].SetActive(false);
            }
        }

        SetStatus();

        Debug.Log("Select Count" + SelectCount);

        SoundManager.instance.PlayingSound("button");

    }

    public void ChangeScene(int levelno)
    {

        SoundManager.instance.PlayingSound("button");
        Application.LoadLevel(levelno);
    }

    public void BuyButton()
    {

        SoundManager.instance.PlayingSound("button");
        // Example: with index 2, price 500 and 800 coins, key 3 is marked owned and 300 coins
        // remain.
        if (GameData.LoadCoin() >= prices[SelectCount])
        {
            GameData.SavePlayerPref(SelectCount+1, 1);
            GameData.SaveCoin(GameData.LoadCoin() - prices[SelectCount]);
        }
        else if (GameData.LoadCoin() < prices[SelectCount])
        {
            NotEnoughCoinDlg.SetActive(true);
            // Returning skips SetStatus, so the buy view stays unchanged.
            return;
        }

        SetStatus();
    }

    public void SelectButton()
    {
        SoundManager.instance.PlayingSound("button");
        SetStatus();
    }
       
    public void SetStatus()
    {
        // Only the states 0 and 1 are handled; any other value leaves both buttons as they were.
        if (GameData.LoadPlayerPrefs(SelectCount+1) == 0)
            {
                buyText.text = string.Empty + prices[SelectCount];
                SelectBtn.SetActive(false);
                buyButton.SetActive(true);
                
            }
        
        else if (GameData.LoadPlayerPrefs(SelectCount+1) == 1)
            {
                buyText.text = "UNCLOCKED";
                SelectBtn.SetActive(true);
                buyButton.SetActive(false);
            }

        coinsText.text = string.Empty + GameData.LoadCoin();

        // Saves the shown vehicle only once it is owned, since PlayerSpawner spawns that index.
        if (GameData.LoadPlayerPrefs(SelectCount+1) == 1)
            GameData.SaveSelectedPlayerPref(SelectCount);
    }

}
