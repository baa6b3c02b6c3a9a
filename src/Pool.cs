/*
 * Keeps a fixed-size array of inactive copies of one prefab. CreatePool must run before GetObject,
 * which activates the first inactive copy and hands it out.
 */
using UnityEngine;

public class Pool : MonoBehaviour {
	GameObject[] ObjectPool;
	GameObject ObjectToPool;
	public void CreatePool(GameObject ObjectToPool, int numberOfObjects)
	{
		ObjectPool = new GameObject[numberOfObjects];
		this.ObjectToPool = ObjectToPool;
		for (int counter = 0; counter < ObjectPool.Length; counter++)
		{
			ObjectPool[counter] = Instantiate(ObjectToPool);
			ObjectPool[counter].SetActive(false);
		}
	}

	public GameObject GetObject()
	{
		for (int counter = 0; counter < ObjectPool.Length; counter++)
		{
			if (ObjectPool[counter])
			{
				if (!ObjectPool[counter].activeSelf)
				{
					ObjectPool[counter].SetActive(true);
					return ObjectPool[counter];
				}
			}
			else
			{
				// A destroyed slot gets a new inactive copy, which is not returned on this pass;
				// null comes back when every copy is active.
				ObjectPool[counter] = Instantiate(ObjectToPool);
				ObjectPool[counter].SetActive(false);
			}
		}
		return null;
	}
}
