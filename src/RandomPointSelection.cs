/*
 * Picks destinations for the taxi loop. Each call chooses a new random point and spawns a pooled
 * DropPoint or PickUpPoint there, depending on whether a passenger is on board. It then aims
 * LookAt at that point. Pickup points get a passenger one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class RandomPointSelection : GenericSingletonClass<RandomPointSelection>
{
    public GameObject[] randomPoints;
    [HideInInspector]
    public GameObject currentDestinationPoint;

    [HideInInspector]
    public GameObject currentSpawnedDestination;

	public float minSpawnDistance;

	public float spawnedpointDistance;

	// Use this for initialization


	void Start () {

		// With nothing set, point 0 serves as the first reference for the distance check.
		if(currentDestinationPoint==null){
			currentDestinationPoint = randomPoints[0];
		}

            SpawnRandomDestination();

	}

	// Update is called once per frame
	void Update () {

		// Pressing A spawns a new destination at once.
		if (Input.GetKeyDown(KeyCode.A))
                {
                        SpawnRandomDestination();
                }

	}

	public void SpawnRandomDestination()
    {
		SelectRandomPoint();

		string pointName=null;

		if(VehiclePlay.hasPassenger){
			pointName = "DropPoint";
		}else{
			pointName = "PickUpPoint";
		}

        currentSpawnedDestination = ObjectPooler.Instance.SpawnfromPool(pointName,
        currentDestinationPoint.transform.position,currentDestinationPoint.transform.rotation);

		if (!VehiclePlay.hasPassenger)
		{
			StartCoroutine(PassengerSpawnDelay());
		}
		
         GenericSingletonClass<LookAt>.Instance.SelectTarget(currentSpawnedDestination.transform);

    }

	IEnumerator PassengerSpawnDelay(){

		yield return new WaitForSeconds(1f);

		currentSpawnedDestination.GetComponent<PassengerHandler>().SpawnRandomPassenger();

	}

	//Pick a random point from the spawn points list
	void SelectRandomPoint()
	{
		// Retries recursively until the point differs from the current one and lies at least
		// minSpawnDistance away. With minSpawnDistance 50, a point 30 away is rejected, and one 80
		// away is kept and sets spawnedpointDistance to 80.
		int randomChild = Random.Range(0,randomPoints.Length);
		GameObject chosenPoint = randomPoints[randomChild];

		float distance = CalculateDistance(currentDestinationPoint.transform,chosenPoint.transform);
		if( chosenPoint == currentDestinationPoint|| distance < minSpawnDistance)
        	{
            		SelectRandomPoint();
        	}else{
            		currentDestinationPoint = chosenPoint;

			spawnedpointDistance = distance;
			
		}
	}

	float CalculateDistance(Transform point1,Transform point2){



		return Vector3.Distance(point1.position,point2.position);
	}

}
