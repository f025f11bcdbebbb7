/*
 * In Awake, spawns the vehicle prefab at the index PlayerSelection saved, using the reference
 * point's position and rotation.
 */
using UnityEngine;

public class PlayerSpawner : MonoBehaviour {

    public GameObject[] players;

    public GameObject spawnReferencePoint;

    // Use this for initialization
    void Awake () {

        int selectedplayer = GameData.LoadSelectedPlayerPrefs();

        Instantiate(players[selectedplayer], spawnReferencePoint.transform.position,
			spawnReferencePoint.transform.rotation);

        Debug.Log("SelectedPlayer" + selectedplayer);
		
	}

   
}
