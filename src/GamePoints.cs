using UnityEngine;

/// <summary>
/// Pays the dropped passenger's reward, less the share of the countdown used.
/// </summary>
public class GamePoints : MonoBehaviour {

	public static GamePoints instance;

	void Awake () {
		instance = this;
	}

	public void GivePassengerReward(){

		// The drop point's passenger is the one just dropped.
		PassengerProperty passenger = GenericSingletonClass<RandomPointSelection>.Instance.currentSpawnedDestination
			.GetComponent<PassengerHandler>().spawnedPassenger.GetComponent<PassengerProperty>();

		// For example, a reward of 200 with 25% of the countdown used pays 150; never below 0.
		int coins = (int)(passenger.reward * (100 - GenericSingletonClass<Timer>.Instance.CalculateRewardPercentage()) / 100);

		if (coins < 0)
		{
			coins = 0;
		}

		GameData.SaveCoin(GameData.LoadCoin() + coins);
	}
}
