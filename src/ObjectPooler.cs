using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools of points and passengers, built in Awake. A pooled object is named by its pool's tag, so it
/// can be spawned again by its name.
/// </summary>
public class ObjectPooler : GenericSingletonClass<ObjectPooler> {

	[System.Serializable]
	public class Pool {
		public string tag;
		public GameObject prefab;
		public int size;
	}

	public List<Pool> pools;

	Dictionary<string, Queue<GameObject>> poolDictionary;

	public override void Awake () {

		base.Awake();

		poolDictionary = new Dictionary<string, Queue<GameObject>>();

		foreach (Pool pool in pools)
		{
			Queue<GameObject> objectPool = new Queue<GameObject>();

			for (int i = 0; i < pool.size; i++)
			{
				GameObject obj = Instantiate(pool.prefab, Vector3.zero, Quaternion.identity);
				obj.name = pool.tag;
				obj.SetActive(false);
				objectPool.Enqueue(obj);
			}

			poolDictionary.Add(pool.tag, objectPool);
		}
	}

	/// <summary>
	/// Activates the pool's next object at the given place; the objects are reused in turn.
	/// </summary>
	public GameObject SpawnfromPool(string tag, Vector3 position, Quaternion rotation){

		GameObject objectToSpawn = poolDictionary[tag].Dequeue();

		objectToSpawn.SetActive(true);
		objectToSpawn.transform.position = position;
		objectToSpawn.transform.rotation = rotation;

		poolDictionary[tag].Enqueue(objectToSpawn);

		return objectToSpawn;
	}
}
