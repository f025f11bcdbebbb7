/*
 * Drives the car's fuel and damage on a 0 to 100 scale. Each frame it drains fuel while the first
 * car controller found has its engine running, and it updates two fill bars. When either value
 * reaches zero, it stops the engine and opens a reward window. AddFuel and AddRemont each refill
 * one value to 100 for 100 coins through GameData. OnPovor switches the left and right indicator
 * objects on CarState.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetVariables : MonoBehaviour {
    
    public float Fuel;
    public float HP;

    public Image ImageDamage;
    public Image ImageFuel;

    public float SpeedMinusFuel;

    private RCC_CarControllerV3[] carControllers;

    public GameObject ButStart;
    public GameObject ButStop;

    public Animation deductCoin;

    public Text[] coinBarText;

    public GameObject ImageZapravka;
    public GameObject ImageRemont;
    public GameObject WindowRewardRemont;
    public GameObject WindowRewardFuel;

    public CarState carState;

    // Use this for initialization
    void Start () {

        // Only index 0 of this array is used below, so the scene needs at least one car controller
        // when Start runs.
        carControllers = FindObjectsOfType<RCC_CarControllerV3>();

    }

    // Update is called once per frame
    void Update () {

        // Fill bars take 0 to 1, so Fuel 45 shows as 0.45.
        ImageFuel.fillAmount = Fuel / 100;
        ImageDamage.fillAmount = HP/ 100;


        if (carControllers[0].engineRunning)
        {
            // Drain is per second: SpeedMinusFuel 2 at 50 frames per second removes 0.04 each
            // frame.
            Fuel -= SpeedMinusFuel * Time.deltaTime;

            
        }

        if (Fuel <= 0)
        {
            WindowRewardFuel.SetActive(true);
            if (carControllers[0].engineRunning)
            {
                carControllers[0].KillOrStartEngine();
            }
            // Clamped to zero so one frame's overshoot never shows as a negative bar.
            Fuel = 0;
            ButStart.SetActive(true);
            ButStop.SetActive(false);
        }
        else
        {
            WindowRewardFuel.SetActive(false);
        }

        if (HP <= 0)
        {
            WindowRewardRemont.SetActive(true);
            if (carControllers[0].engineRunning)
            {
                carControllers[0].KillOrStartEngine();
            }
            HP = 0;
            ButStart.SetActive(true);
            ButStop.SetActive(false);
        }
        else
        {
            WindowRewardRemont.SetActive(false);
        }
    }


    public void OnPovor(int type)
    {
        // Type 0 toggles the left object and type 1 the right; turning one on always turns the
        // other off.
        if (type == 0)
        {
            if (carState.OBProecLeft.activeSelf)
            {
                carState.OBProecLeft.SetActive(false);
            }
            else
            {
                carState.ObProjectRight.SetActive(false);
                carState.OBProecLeft.SetActive(true);
            }
        }

        if (type == 1)
        {
            if (carState.ObProjectRight.activeSelf)
            {
                carState.ObProjectRight.SetActive(false);
            }
            else
            {
                carState.OBProecLeft.SetActive(false);
                carState.ObProjectRight.SetActive(true);
            }
        }

    }



    public void AddCoins(int value){
		GameData.SaveCoin(GameData.LoadCoin()+value);

		SetTotalCoinsText();

		
	}

	public void SetTotalCoinsText(){

		for (int i = 0; i < coinBarText.Length; i++)
		{
			coinBarText[i].text = (string.Empty+GameData.LoadCoin());
		}

	}

    public void AddFuel()
    {
        // Nothing happens below 100 coins; otherwise the tank is set to 100, whatever it held, for
        // a flat 100 coins.
        if(GameData.LoadCoin() >= 100)
        {
            Fuel = 100;
            deductCoin.Play();
            AddCoins(-100);
            ImageZapravka.SetActive(false);
        }
    }

    public void AddRemont()
    {
        if (GameData.LoadCoin() >= 100)
        {
            HP = 100;
            deductCoin.Play();
            AddCoins(-100);
            ImageRemont.SetActive(false);
        }
    }

}
