using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stopwatch for the current run; it is also shown as text when stopped.
/// </summary>
public class Timer : GenericSingletonClass<Timer> 
{

	public Text[] timerText;

	[HideInInspector]
	public string currentTimeText;


	
   
	private float startTime;

	public float currentTime;


	public bool countTime;




	void Update () {

		if (!countTime) return;

		// Time.time is scaled time, so pausing with timeScale 0 also pauses this value.
		currentTime = Time.time - startTime;

		// For example, 125.4 s gives minutes "02" and seconds "05".
		string minutes = ((int)currentTime / 60).ToString("00");
		string seconds = ((int)currentTime % 60).ToString("00"); //Whole seconds, cut and not rounded, so 59.6 never shows as 60

		currentTimeText = minutes + ":" + seconds;
		
	}

	public void StartTimer()
	{
		startTime  = Time.time;
		countTime = true;
	}

	/// <summary>
	/// Copies the last formatted time into every label before stopping.
	/// </summary>
	public void StopTimer(){

		for (int i = 0; i < timerText.Length; i++)
		{
			timerText[i].text = currentTimeText;
		}
		
		countTime = false;
	}

	/*	
		The following formula based is used to calculate the cash reward of passenger

		1.Timer - The timer is stopped mostly when drop point is reached
		2.countdown time- total time given to reach the drop point
	*/
	public float CalculateRewardPercentage(){

		// For example, 30 s elapsed out of a 120 s countdown gives 25. This is above 100 when the
		// countdown is exceeded, and totalTime must be nonzero.
		return (currentTime/GenericSingletonClass<CountDownTime>.Instance.totalTime)*100;
	}


}
