using UnityEngine;

/// <summary>
/// The car's left and right turn-signal lights.
/// </summary>
public class CarState : MonoBehaviour {

	public GameObject OBProecLeft;
	public GameObject ObProjectRight;
}
