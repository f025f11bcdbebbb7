using UnityEngine;

/// <summary>
/// The player's saved progress. Vehicle slots start at 1; a slot value of 1 means owned.
/// </summary>
public static class GameData {

	public static int LoadCoin(){
		return PlayerPrefs.GetInt("Coins");
	}

	public static void SaveCoin(int value){
		PlayerPrefs.SetInt("Coins", value);
	}

	public static int LoadPlayerPrefs(int slot){
		return PlayerPrefs.GetInt("Player" + slot);
	}

	public static void SavePlayerPref(int slot, int value){
		PlayerPrefs.SetInt("Player" + slot, value);
	}

	// MenuScript.SetPlayer reads the same key.
	public static int LoadSelectedPlayerPrefs(){
		return PlayerPrefs.GetInt("SelectPlayer");
	}

	public static void SaveSelectedPlayerPref(int value){
		PlayerPrefs.SetInt("SelectPlayer", value);
	}

	// PlayerSelection.Start reads the same key.
	public static int LoadRemoveAds(){
		return PlayerPrefs.GetInt("ADS_Stop");
	}

	public static void SaveRemoveAds(int value){
		PlayerPrefs.SetInt("ADS_Stop", value);
	}

	/// <summary>
	/// 0 on the very first opening, 1 ever after.
	/// </summary>
	public static int CheckFirstOpening(){
		int opened = PlayerPrefs.GetInt("FirstOpening");
		PlayerPrefs.SetInt("FirstOpening", 1);
		return opened;
	}
}
