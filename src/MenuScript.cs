/*
 * Main menu controller. On start it unlocks the first vehicle on first launch, hides the
 * remove-ads button if ads were removed, and resets time scale. Each frame it refreshes the coin
 * text from GameData. Its public methods switch scenes behind a loading screen, swap the main menu
 * and vehicle selection panels, and set the static free-mode flag that VehiclePlay reads when a
 * passenger is dropped.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour {

	public GameObject[] players;

	//Manage Player
	public static MenuScript instance;

	//Menu Scene Game Objects
	public Text currentCoins;

	public GameObject removeAdsBtn;

	public GameObject loadingScreen;
	public GameObject exitDialogue;

	public GameObject menuDirectional;
	public GameObject mainDirectional;


	public GameObject[] mainMenuObejcts;
	public GameObject[] playerSelectionObjects;

	Color greyColor = new Color(0.5102725f,0.5671063f,0.5735294f);
	Color whiteColor = Color.white;


	public static bool isFreeMode;

	
	private int AddCoin;
	
	

	
	// Use this for initialization
	void Start () {

		if(GameData.CheckFirstOpening() == 0){

			// Slot 1 is the key PlayerSelection reads for vehicle index 0, so the first vehicle is
			// owned from the start.
			GameData.SavePlayerPref(1,1);

		}


		instance = this;
		
	       
		if(GameData.LoadRemoveAds() == 1){
			removeAdsBtn.SetActive(false);
		}

		Time.timeScale=1f;

}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.R)) {
			// Pressing R clears every saved preference, including coins and unlocks.
			PlayerPrefs.DeleteAll();
		}
		
		currentCoins.text = string.Empty+GameData.LoadCoin();
		
		
	    if(Input.GetKeyDown(KeyCode.Escape))
	    {
			exitDialogue.SetActive(true);
	    }
}

	public void SwitchScene(string value){

		PlayButtonSound();

		OnLoading();

		SceneManager.LoadScene(value);
	}

	public void SetPlayer(){
		
		// The index comes from the SelectPlayer key, which defaults to 0.
		players[PlayerPrefs.GetInt("SelectPlayer")].SetActive(true);
		
	}
		

	
   public void RemoveAds()
	{
		
		GameData.SaveRemoveAds(1);

		StartCoroutine(DisableRemoveAds());
	}

	public void RateUs()
	{
        PlayButtonSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.ixnetix.cab.driver");
	}
 
	public void OnLoading()
    {
        loadingScreen.SetActive(true);
    }
 
	public void playButton()
	{
		
	}

	public void ChangeAmbientLight(string colorName){
				
	}

	public void PlayButtonSound(){
		SoundManager.instance.PlayingSound("button");
	}

	public void Quit(){
		
		Application.Quit();
	}

	public void EnablePlayerSelection(bool value){

		// Selection objects take value and main menu objects take the opposite, so only one panel
		// group is visible.
		foreach (GameObject playerSelectionObject in playerSelectionObjects)
		{
			playerSelectionObject.SetActive(value);
		}

		foreach (GameObject mainMenuObject in mainMenuObejcts)
		{
			mainMenuObject.SetActive(!value);
		}
		
		PlayButtonSound();

	}

	public void FreeMode(bool value){

		isFreeMode = value;

	}

	IEnumerator DisableRemoveAds(){

		yield return new WaitForSeconds(0.1f);
		removeAdsBtn.SetActive(false);
	}
}
