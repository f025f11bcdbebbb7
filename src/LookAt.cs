using UnityEngine;

/// <summary>
/// The guide arrow: keeps turning toward the current destination.
/// </summary>
public class LookAt : GenericSingletonClass<LookAt> {

	Transform target;

	void Update () {

		if (target != null)
		{
			transform.LookAt(target);
		}
	}

	public void SelectTarget(Transform newTarget){
		target = newTarget;
	}
}
