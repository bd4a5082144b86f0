using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolvoTix
{
	/// <summary>
	/// Object pool of prefabs keyed by an int id. Objects are kept inactive under this object
	/// until Get hands them out again.
	/// </summary>
	public class CPoolControllerBase : MonoBehaviour
	{
		[Serializable]
		public class CPoolItem
		{
			[Tooltip("Id, pod kterym se objekt z poolu bere")]
			public int id;

			public GameObject prefab;
		}

		[SerializeField]
		[Tooltip("Povinne. Prefaby v poolu")]
		private CPoolItem[] items = new CPoolItem[0];

		private Dictionary<GameObject, Stack<GameObject>> freeObjects;
		private Dictionary<GameObject, GameObject> prefabOfObject;

		/// <summary>
		/// Several owners may share one pool, so repeated calls do nothing.
		/// </summary>
		public void Init()
		{
			if (freeObjects != null)
			{
				return;
			}
			freeObjects = new Dictionary<GameObject, Stack<GameObject>>();
			prefabOfObject = new Dictionary<GameObject, GameObject>();
		}

		/// <summary>
		/// An active object made from the prefab with id pId that carries a T component: a free
		/// one when there is one, otherwise a new clone. Null when no such prefab is set.
		/// </summary>
		public T Get<T>(int pId) where T : Component
		{
			Init();
			GameObject prefab = FindPrefab<T>(pId);
			if (prefab == null)
			{
				CDebug.LogError("Pool has no prefab with id " + pId + " and component " + typeof(T).Name, this);
				return null;
			}

			Stack<GameObject> free;
			if (!freeObjects.TryGetValue(prefab, out free))
			{
				free = new Stack<GameObject>();
				freeObjects[prefab] = free;
			}

			GameObject pooled = null;
			while (free.Count > 0 && pooled == null)
			{
				// Objects destroyed while in the pool are skipped.
				pooled = free.Pop();
			}
			if (pooled == null)
			{
				pooled = Instantiate(prefab, transform, false);
				prefabOfObject[pooled] = prefab;
			}
			pooled.SetActive(true);
			return pooled.GetComponent<T>();
		}

		/// <summary>
		/// Deactivates the object and puts it back under the pool. pWorldPositionStays is passed to
		/// SetParent. An object that did not come from this pool is destroyed.
		/// </summary>
		public void Return(GameObject pObject, bool pWorldPositionStays = true)
		{
			Init();
			GameObject prefab;
			if (!prefabOfObject.TryGetValue(pObject, out prefab))
			{
				Destroy(pObject);
				return;
			}
			pObject.SetActive(false);
			pObject.transform.SetParent(transform, pWorldPositionStays);
			freeObjects[prefab].Push(pObject);
		}

		private GameObject FindPrefab<T>(int pId) where T : Component
		{
			foreach (CPoolItem item in items)
			{
				if (item.id == pId && item.prefab != null && item.prefab.GetComponent<T>() != null)
				{
					return item.prefab;
				}
			}
			return null;
		}
	}
}
