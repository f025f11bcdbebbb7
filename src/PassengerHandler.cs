/*
 * Pickup or drop point logic. It spawns a random pooled passenger at passengerPoint and walks
 * passengers into or out of the car through NavMeshMovement. It also toggles the point's collider,
 * arrow, renderer and minimap icon. VehiclePlay calls it when the car finishes parking on the
 * point.
 */
using UnityEngine;

public class PassengerHandler : MonoBehaviour
{

	public enum ParkingPoint
	{
		pickPoint,dropPoint
	}


	public GameObject[] passengers;
	
	public GameObject passengerPoint;

	public GameObject spawnedPassenger;

	string objectTag;

	public GameObject actionCamera;

	public GameObject mainCamera;

	public ParkingPoint parkingPoint;

	// Use this for initialization
	void OnEnable () {
		// Each time the point is enabled, it becomes visible and enterable again.
		ParkingStatus(true);
	
	}

	public void SpawnRandomPassenger(){

		int randomPassenger = Random.Range(0,passengers.Length);

		GameObject pickedObject = passengers[randomPassenger];

		// The pool is keyed by prefab name, so each passenger prefab needs a matching pool entry.
		spawnedPassenger = ObjectPooler.Instance.SpawnfromPool(pickedObject.name,passengerPoint.transform.position,passengerPoint.transform.rotation);

		spawnedPassenger.GetComponent<NavMeshMovement>().parkingPoint = gameObject;
		 
	}

	public void AlignInCar(Transform sitPoint){
		spawnedPassenger.GetComponent<NavMeshMovement>().MoveToSinglePoint(sitPoint);
	}

	public void AlignFromCar(){

		GameObject sitPoint = GenericSingletonClass<VehiclePlay>.Instance.passengerSitPoint;

		Debug.Log("Passenger to be dropped" + GenericSingletonClass<VehiclePlay>.Instance.currentPassenger);

		// A new pooled passenger, named by VehiclePlay.currentPassenger, appears at the sit point
		// and walks to passengerPoint.
		spawnedPassenger =ObjectPooler.Instance.SpawnfromPool(GenericSingletonClass<VehiclePlay>.Instance.currentPassenger,sitPoint.transform.position,sitPoint.transform.rotation);
		spawnedPassenger.GetComponent<NavMeshMovement>().MoveToSinglePoint(passengerPoint.transform);
		spawnedPassenger.GetComponent<NavMeshMovement>().parkingPoint = gameObject;

	}

	public void ParkingStatus(bool value){
		GetComponent<BoxCollider>().enabled = value;
		
		transform.Find("PointingArrow").gameObject.SetActive(value);

		if(GetComponent<MeshRenderer>()){
			GetComponent<MeshRenderer>().enabled = value;
		}

		if(value){
			GetComponent<bl_MiniMapItem>().ShowItem();
		}else{
			GetComponent<bl_MiniMapItem>().HideItem();
		}
	}

	public void ActionCameraStatus(bool value){

		actionCamera.SetActive(value);
		GameState.Instance.mainCamera.SetActive(!value);

	}
}
