/*
 * Shop screen that shows the GameData coin total every frame. AddCoins changes the total and hides
 * the not-enough-coins dialog 0.1 seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Shop : MonoBehaviour {

	public Text currentConisText;
	public GameObject NotEnoughCoinDlg;

	public GameObject restorePurchase;

	void Start () {


		restorePurchase.SetActive(false);



	}
	

	void Update () {

		SetCurrnetCoins();

	}

	public void SetStatus(){




	}

	public void PurchaseItem(string tag){

      
    }
   
    public void SetCurrnetCoins()
	{
        currentConisText.text = System.Convert.ToString(GameData.LoadCoin());
    }


	public void AddCoins(int value){
		GameData.SaveCoin(GameData.LoadCoin()+value);

		SetCurrnetCoins();

		StartCoroutine(DisableIAPDilg());
	}

	public void SetUpgradesStatus(bool value){
	
	}

	IEnumerator DisableIAPDilg(){
		yield return new WaitForSeconds(0.1f);
		NotEnoughCoinDlg.SetActive(false);
	}
}
