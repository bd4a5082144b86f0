// Stand-in for UnityEngine.GameObject (Unity engine API), written from the project's call sites.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>An object of the scene (or an asset): a Transform, other components, an active flag, tag and layer.</summary>
	public sealed class GameObject : Object
	{
		#region Fields
		internal readonly List<Component> components = new List<Component>();
		bool activeFlag = true;
		/// <summary>Part of the loaded scene: gets messages, is found, is unloaded by scene loads. False for assets.</summary>
		internal bool inScene;
		internal bool dontDestroyOnLoad;
		string tagName = "Untagged";
		#endregion

		public GameObject() : this("New Game Object")
		{
		}

		/// <summary>A new active object at the scene root.</summary>
		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string pName, bool pInScene)
		{
			base.name = pName;
			Transform t = new Transform();
			t.gameObjectRef = this;
			components.Add(t);
			if (pInScene)
			{
				inScene = true;
				Engine.sceneObjects.Add(this);
			}
		}

		#region Properties
		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public int layer { get; set; }

		public string tag
		{
			get { return tagName; }
			set { tagName = value; }
		}

		/// <summary>True for an asset (a registered prefab or its children): not part of the scene.</summary>
		internal bool isAsset
		{
			get { return !inScene; }
		}

		public bool activeSelf
		{
			get { return activeFlag; }
		}

		/// <summary>True if this object and all its parents are active.</summary>
		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transform.parent;
				return activeFlag && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}
		#endregion

		#region Methods
		/// <summary>Sets the own flag; behaviours in the hierarchy get OnEnable/OnDisable (and Awake on first activation).</summary>
		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			activeFlag = value;
			if (inScene) Engine.Refresh(this);
		}

		public bool CompareTag(string tag)
		{
			return tagName == tag;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T) return (T)(object)component;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component component in components)
			{
				if (type.IsInstanceOfType(component)) return component;
			}
			return null;
		}

		/// <summary>This object first, then the children depth-first; only active objects.</summary>
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform.children)
			{
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Adds a component (and those named by [RequireComponent]); a MonoBehaviour gets Awake/OnEnable if the object is active.</summary>
		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return transform;
			if (componentType == typeof(RectTransform))
			{
				if (!(transform is RectTransform)) ReplaceTransform(new RectTransform());
				return transform;
			}
			foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(required.type) == null) AddComponent(required.type);
			}
			Component component = (Component)Activator.CreateInstance(componentType, true);
			component.gameObjectRef = this;
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (inScene && behaviour != null)
			{
				behaviour.registered = true;
				Engine.behaviours.Add(behaviour);
				behaviour.UpdateState();
			}
			return component;
		}
		#endregion

		#region Engine internals
		/// <summary>Swaps the Transform for a RectTransform, keeping values, parent and children.</summary>
		void ReplaceTransform(Transform pNew)
		{
			Transform old = transform;
			pNew.gameObjectRef = this;
			pNew.CopyFrom(old);
			pNew.parentRef = old.parentRef;
			if (old.parentRef != null) old.parentRef.children[old.parentRef.children.IndexOf(old)] = pNew;
			pNew.children.AddRange(old.children);
			foreach (Transform child in pNew.children) child.parentRef = pNew;
			old.children.Clear();
			old.parentRef = null;
			old.destroyed = true;
			components[0] = pNew;
		}

		/// <summary>Copies this hierarchy (out of the scene, no messages); pMap receives original -> clone for objects and components.</summary>
		internal GameObject CloneTree(Dictionary<object, object> pMap)
		{
			GameObject clone = new GameObject(name, false);
			clone.layer = layer;
			clone.tagName = tagName;
			clone.activeFlag = activeFlag;
			if (transform is RectTransform) clone.ReplaceTransform(new RectTransform());
			clone.transform.CopyFrom(transform);
			pMap[this] = clone;
			pMap[transform] = clone.transform;
			for (int i = 1; i < components.Count; i++)
			{
				Component original = components[i];
				Component copy = (Component)Activator.CreateInstance(original.GetType(), true);
				copy.gameObjectRef = clone;
				clone.components.Add(copy);
				pMap[original] = copy;
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.CloneTree(pMap).transform.AttachTo(clone.transform);
			}
			return clone;
		}

		/// <summary>Puts this hierarchy into the scene, then runs Awake/OnEnable where active.</summary>
		internal void EnterScene()
		{
			SetInScene(true);
			Engine.Refresh(this);
		}

		/// <summary>Takes this object out of the scene (it becomes an asset): detached, no messages, not found.</summary>
		internal void LeaveScene()
		{
			transform.AttachTo(null);
			SetInScene(false);
		}

		void SetInScene(bool pInScene)
		{
			if (inScene != pInScene)
			{
				inScene = pInScene;
				if (pInScene) Engine.sceneObjects.Add(this);
				foreach (Component component in components)
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour == null) continue;
					if (!pInScene) behaviour.StopAllCoroutines();
					if (pInScene && !behaviour.registered) Engine.behaviours.Add(behaviour);
					behaviour.registered = pInScene;
				}
			}
			foreach (Transform child in transform.children) child.gameObject.SetInScene(pInScene);
		}

		/// <summary>Destroys the components and the children at once, with OnDisable/OnDestroy.</summary>
		internal void DestroyTree()
		{
			foreach (Component component in components.ToArray()) component.DestroyComponent();
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
			destroyed = true;
		}
		#endregion
	}
}
