/*
 * Lazy per-type singleton: Instance finds an existing T in the scene, or else creates a GameObject
 * named after T and adds one to it.
 */
using UnityEngine;

public class GenericSingletonClass<T> : MonoBehaviour where T: Component
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType<T>();

				if (instance == null)
				{
					GameObject obj = new GameObject();
					obj.name = typeof(T).Name;
					instance = obj.AddComponent<T>();
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// Only the first Awake claims the empty slot.
	/// </summary>
	public virtual void Awake()
	{
		if (instance == null)
		{
			instance = this as T;
		}
	}
}
