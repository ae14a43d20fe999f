/*
 * Keeps per-tag queues of pre-created inactive objects. Awake publishes the shared instance and
 * Start fills one queue per Pool with size instances. SpawnFromPool takes the front object,
 * activates and places it, then puts it back at the end, so with size N the next spawn after N
 * reuses the oldest object even if it is still in play. A tag listed twice makes Dictionary.Add
 * throw.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour {

	public static ObjectPooler instance;
	public List<Pool> pools;
	public Dictionary<string, Queue<GameObject>> poolDictionary;
	[System.Serializable]
	public class Pool
	{
		public string tag;
		public GameObject prefab;
		public int size;
	}

	public void Awake()
	{
		instance = this; 
	}

	// Use this for initialization
	void Start () {
		poolDictionary = new Dictionary<string, Queue<GameObject>>();
		foreach (Pool pool in pools)
		{
			Queue<GameObject> objectPool = new Queue<GameObject>();
			for (int i = 0; i < pool.size; i++)
			{
				GameObject obj = Instantiate(pool.prefab);
				obj.SetActive(false);
				objectPool.Enqueue(obj);
			}
			poolDictionary.Add(pool.tag, objectPool);
		}
	}
	
	public GameObject SpawnFromPool (string tag, Vector3 position, Quaternion rotation)
	{
		if (!poolDictionary.ContainsKey(tag))
		{
			Debug.Log("Bad pool tag: "+tag);
			// An unknown tag is logged and returns null.
			return null;
		}
		GameObject objectToSpawn = poolDictionary[tag].Dequeue();
		objectToSpawn.SetActive(true);
		objectToSpawn.transform.position = position;
		objectToSpawn.transform.rotation = rotation;
		poolDictionary[tag].Enqueue(objectToSpawn);
		return objectToSpawn;
	}
}
