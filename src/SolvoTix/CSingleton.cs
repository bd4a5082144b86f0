using System;
using UnityEngine;

namespace SolvoTix
{
	/// <summary>
	/// MonoBehaviour singleton. Instance returns the scene's object; failing that, it instantiates
	/// the prefab at the [CSingleton] path from Resources; failing that, it creates a new
	/// GameObject with the component. Init runs once per instance, before Instance first returns it.
	/// </summary>
	public class CSingleton<T> : MonoBehaviour where T : CSingleton<T>
	{
		private static T instance;

		private bool inited;

		/// <summary>
		/// Once the instance exists, the getter touches no Unity API, so worker threads may read it.
		/// </summary>
		public static T Instance
		{
			get
			{
				if ((object)instance != null)
				{
					return instance;
				}

				T found = FindObjectOfType<T>();
				if (found != null)
				{
					found.Register();
					return instance;
				}

				CSingletonAttribute attribute = Attribute.GetCustomAttribute(typeof(T), typeof(CSingletonAttribute)) as CSingletonAttribute;
				GameObject prefab = attribute != null && !string.IsNullOrEmpty(attribute.Path) ? Resources.Load<GameObject>(attribute.Path) : null;
				T created;
				if (prefab != null)
				{
					GameObject clone = Instantiate(prefab);
					created = clone.GetComponent<T>();
					if (created == null)
					{
						created = clone.AddComponent<T>();
					}
				}
				else
				{
					created = new GameObject(typeof(T).Name).AddComponent<T>();
				}

				// Awake has normally registered it already; this covers an inactive object.
				created.Register();
				return instance;
			}
		}

		/// <summary>
		/// True while no live instance exists. Reading it creates nothing.
		/// </summary>
		public static bool IsNull
		{
			get { return (object)instance == null; }
		}

		protected virtual void Init()
		{
		}

		protected virtual void OnDestroy()
		{
			if ((object)instance == this)
			{
				instance = null;
			}
		}

		private void Awake()
		{
			if ((object)instance == null)
			{
				Register();
			}
		}

		private void Register()
		{
			if ((object)instance == null)
			{
				instance = (T)this;
				CSingletonAttribute attribute = Attribute.GetCustomAttribute(typeof(T), typeof(CSingletonAttribute)) as CSingletonAttribute;
				if (attribute != null && attribute.Persistent)
				{
					DontDestroyOnLoad(gameObject);
				}
			}

			if (!inited)
			{
				inited = true;
				Init();
			}
		}
	}
}
