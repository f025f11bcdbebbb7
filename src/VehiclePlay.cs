using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the player car and handles parking at pick-up and drop points.
/// </summary>
public class VehiclePlay : GenericSingletonClass<VehiclePlay>
{
	//This script is used when the player reaches the destination or parking point

	public static bool isReached;
	/// <summary>
	/// Static so RandomPointSelection can read it without a reference; Start resets it for each
	/// scene.
	/// </summary>
	public static bool hasPassenger;


	public GameObject passengerSitPoint;
	public GameObject passengerAlignPoint;
	
	GameObject parkingImage;

	[HideInInspector]
	public string currentPassenger;

	Image parkingProgress;
	
	void Start () {
		
		parkingProgress =GenericSingletonClass<GamePlay>.Instance.parkingProgress;

		parkingImage = parkingProgress.gameObject;

		// The car always starts a scene empty.
		hasPassenger = false;
	}



	/// <summary>
	/// Parking fills at 0.3 per second, so about 3.3 s inside the trigger completes it; leaving
	/// resets progress.
	/// </summary>
	void OnTriggerStay(Collider colInfo){
		if(colInfo.gameObject.tag =="destination"&& !isReached){
			parkingImage.SetActive(true);
			parkingProgress.fillAmount +=Time.deltaTime*0.3f;

			// Exact equality works because Image.fillAmount is clamped to 1.
			if(parkingProgress.fillAmount ==1){

				GameObject parkingPoint  = colInfo.gameObject;

				PassengerHandler parkingpointScript = parkingPoint.GetComponent<PassengerHandler>();
					
				parkingImage.SetActive(false); //Hide the parking image
				parkingProgress.fillAmount=0; 
				// Blocks repeated completion until canControlCar resets it.
				isReached=true;
				
				// Snaps the car to the point's child "parkingReference" so the passenger
				// animations line up.
				transform.position = parkingPoint.transform.Find("parkingReference").position;
				transform.eulerAngles = parkingPoint.transform.Find("parkingReference").eulerAngles;

				if(parkingpointScript.parkingPoint == PassengerHandler.ParkingPoint.pickPoint){

					Debug.Log("Picking");

					//Make the passenger sit
					parkingpointScript.AlignInCar(passengerSitPoint.transform);
					//Make the passenger sit (till here)

					//Set the current desination text
					currentPassenger = parkingpointScript.spawnedPassenger.name;

					// Must be set after the name is read and before the next destination is
					// chosen, so a drop marker is spawned.
					hasPassenger = true;


				}else if(parkingpointScript.parkingPoint == PassengerHandler.ParkingPoint.dropPoint){


					Debug.Log("Dropping");

					//Make the passenger exit
					parkingpointScript.AlignFromCar();
					//Make the passenger exit (till here)

					//Set the current desination text
					hasPassenger = false;

					//Give Passenger Reward
					GamePoints.instance.GivePassengerReward();

					


					// In free mode a drop always counts as success; otherwise it depends on
					// whether the countdown ran out.
					if(!MenuScript.isFreeMode){

						//Show Game Over or LevelComplete Depending on the count down timer and drop Points
						if(!GenericSingletonClass<CountDownTime>.Instance.timeOver){

							GameState.Instance.LevelSuccess(0f);
						}else{

							GameState.Instance.GameOver(0f);

						}



	
					}else{

						GameState.Instance.LevelSuccess(0f);
					}

										// Both clocks stop after the result is decided, and
										// Timer's final text is written here.
										GenericSingletonClass<CountDownTime>.Instance.StopCountDown();
										GenericSingletonClass<Timer>.Instance.StopTimer();




				}

								//Hide the parking point icon
								colInfo.gameObject.GetComponent<PassengerHandler>().ParkingStatus(false);
								
								//Disable Player Inputs
								canControlCar(false);

								//Switch on the action camera
								parkingpointScript.ActionCameraStatus(true);

				

			}
		}
	} 

	void OnTriggerExit(Collider colInfo){

		if(colInfo.gameObject.tag == "destination"){
			parkingImage.SetActive(false);
            parkingProgress.fillAmount = 0f;
		}

	}

	public void canControlCar(bool value){
		 // Turning off control and making the body kinematic freezes the car during the cutscene.
		 GetComponent<RCC_CarControllerV3>().canControl = value;
		GetComponent<Rigidbody>().isKinematic = !value;

		// Re-arms parking detection each time control is toggled.
		isReached = false;
	}




}
