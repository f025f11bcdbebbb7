using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Walks a passenger to a point. A passenger of a pick-up point that reaches the car's seat has
/// boarded, and the ride to the drop point begins.
/// </summary>
public class NavMeshMovement : MonoBehaviour {

	public GameObject parkingPoint;

	Transform target;

	void Update () {

		NavMeshAgent agent = GetComponent<NavMeshAgent>();

		if (target == null || agent.remainingDistance > agent.stoppingDistance) return;

		target = null;

		PassengerHandler handler = parkingPoint.GetComponent<PassengerHandler>();

		// At a drop point the walk just ends.
		if (handler.parkingPoint == PassengerHandler.ParkingPoint.pickPoint)
		{
			gameObject.SetActive(false);
			handler.ActionCameraStatus(false);
			GenericSingletonClass<VehiclePlay>.Instance.canControlCar(true);

			GenericSingletonClass<CountDownTime>.Instance.StartCountDown(GetComponent<PassengerProperty>().timeToDrop);
			GenericSingletonClass<Timer>.Instance.StartTimer();

			// hasPassenger is now true, so this spawns a drop point.
			GenericSingletonClass<RandomPointSelection>.Instance.SpawnRandomDestination();
		}
	}

	public void MoveToSinglePoint(Transform point){
		target = point;
		GetComponent<NavMeshAgent>().SetDestination(point.position);
	}
}
