using UnityEngine;

/// <summary>
/// Time left to reach the drop point; timeOver once it has run out.
/// </summary>
public class CountDownTime : GenericSingletonClass<CountDownTime> {

	public float totalTime;

	public float timeLeft;

	public bool timeOver;

	bool counting;

	void Update () {

		if (!counting) return;

		timeLeft -= Time.deltaTime;

		if (timeLeft <= 0)
		{
			timeLeft = 0;
			timeOver = true;
			counting = false;
		}
	}

	public void StartCountDown(float seconds){
		totalTime = seconds;
		timeLeft = seconds;
		timeOver = false;
		counting = true;
	}

	public void StopCountDown(){
		counting = false;
	}
}
