// Stand-in for UnityEngine.Component (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>A part of a GameObject; forwards the usual lookups to it.</summary>
	public class Component : Object
	{
		internal GameObject gameObjectRef;

		public GameObject gameObject
		{
			get { return gameObjectRef; }
		}

		public Transform transform
		{
			get { return gameObjectRef != null ? gameObjectRef.transform : null; }
		}

		/// <summary>The name of the GameObject.</summary>
		public override string name
		{
			get { return gameObjectRef != null ? gameObjectRef.name : base.name; }
			set
			{
				if (gameObjectRef != null) gameObjectRef.name = value;
				else base.name = value;
			}
		}

		public string tag
		{
			get { return gameObjectRef.tag; }
			set { gameObjectRef.tag = value; }
		}

		public bool CompareTag(string tag)
		{
			return gameObjectRef.CompareTag(tag);
		}

		public T GetComponent<T>()
		{
			return gameObjectRef.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObjectRef.GetComponent(type);
		}

		public T GetComponentInChildren<T>()
		{
			return gameObjectRef.GetComponentInChildren<T>();
		}

		/// <summary>Destroys this component at once (MonoBehaviour adds its messages).</summary>
		internal virtual void DestroyComponent()
		{
			destroyed = true;
		}
	}
}
