// Stand-in for UnityEngine.Object (Unity engine API), written from the project's call sites.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace UnityEngine
{
	/// <summary>Root of the engine objects: name, id, "destroyed equals null", Destroy and Instantiate.</summary>
	public class Object
	{
		#region Fields
		static int lastInstanceId;
		int instanceId;
		string objectName = "";
		/// <summary>Set once the object is really destroyed (end of frame); it then compares equal to null.</summary>
		internal bool destroyed;
		/// <summary>Destroy() was called and the object waits in the end-of-frame queue.</summary>
		internal bool destroyQueued;
		#endregion

		public Object()
		{
			instanceId = Interlocked.Increment(ref lastInstanceId);
		}

		#region Name and identity
		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public int GetInstanceID()
		{
			return instanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}
		#endregion

		#region Null semantics
		static bool IsAlive(Object pObject)
		{
			return !ReferenceEquals(pObject, null) && !pObject.destroyed;
		}

		static bool Compare(Object pA, Object pB)
		{
			bool aNull = ReferenceEquals(pA, null);
			bool bNull = ReferenceEquals(pB, null);
			if (aNull && bNull) return true;
			if (bNull) return !IsAlive(pA);
			if (aNull) return !IsAlive(pB);
			return ReferenceEquals(pA, pB);
		}

		public static bool operator ==(Object x, Object y)
		{
			return Compare(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !Compare(x, y);
		}

		public static implicit operator bool(Object exists)
		{
			return IsAlive(exists);
		}

		public override bool Equals(object other)
		{
			Object otherObject = other as Object;
			if (otherObject == null && other != null && !(other is Object)) return false;
			return Compare(this, otherObject);
		}

		public override int GetHashCode()
		{
			return instanceId;
		}
		#endregion

		#region Destroy
		/// <summary>Destroys the object at the end of the frame. Destroy(null) does nothing.</summary>
		public static void Destroy(Object obj)
		{
			if (!IsAlive(obj) || obj.destroyQueued) return;
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null && go.isAsset)
			{
				Debug.LogError("Destroying assets is not permitted: " + go.name);
				return;
			}
			obj.destroyQueued = true;
			Engine.pendingDestroy.Add(obj);
		}

		/// <summary>Destroys at once, with OnDisable/OnDestroy of the behaviours involved.</summary>
		internal static void DestroyNow(Object pObject)
		{
			if (ReferenceEquals(pObject, null) || pObject.destroyed) return;
			GameObject go = pObject as GameObject;
			Component component = pObject as Component;
			if (go != null)
			{
				Transform parent = go.transform.parent;
				go.DestroyTree();
				if (parent != null) parent.children.Remove(go.transform);
			}
			else if (component != null)
			{
				component.DestroyComponent();
				if (component.gameObject != null) component.gameObject.components.Remove(component);
			}
			else
			{
				pObject.destroyed = true;
			}
		}

		/// <summary>Keeps the root object of the target across SceneManager.LoadScene.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			// The flag is set on whatever GameObject is found, even a child, with no root check;
			// Unity keeps only root objects this way and logs a warning for a non-root one.
			if (go != null) go.dontDestroyOnLoad = true;
		}
		#endregion

		#region Find
		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.sceneObjects)
			{
				if (go.destroyed || !go.inScene || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) return go;
				foreach (Component component in go.components)
				{
					if (!component.destroyed && type.IsInstanceOfType(component)) return component;
				}
			}
			return null;
		}
		#endregion

		#region Instantiate
		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Clone(original, null, false, false);
		}

		/// <summary>The clone keeps its local position, rotation and scale under the parent.</summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Clone(original, parent, true, false);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return (T)Clone(original, parent, true, worldPositionStays);
		}

		static Object Clone(Object pOriginal, Transform pParent, bool pHasParent, bool pWorldStays)
		{
			if (!IsAlive(pOriginal)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject sourceGO = pOriginal as GameObject;
			if (sourceGO == null && pOriginal is Component) sourceGO = ((Component)pOriginal).gameObject;
			if (sourceGO == null)
			{
				// For an Object that is neither a GameObject nor a Component, MemberwiseClone
				// copies every field, non-serialized ones included, and the copy shares any
				// referenced objects. Unity instead copies only the serialized data.
				Object copy = (Object)pOriginal.MemberwiseClone();
				copy.instanceId = Interlocked.Increment(ref lastInstanceId);
				copy.destroyed = false;
				copy.destroyQueued = false;
				copy.name = pOriginal.name + "(Clone)";
				return copy;
			}

			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = sourceGO.CloneTree(map);
			foreach (KeyValuePair<object, object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0);
			}
			clone.name = sourceGO.name + "(Clone)";

			Transform source = sourceGO.transform;
			Transform target = clone.transform;
			if (pHasParent && pParent != null)
			{
				target.AttachTo(pParent);
				if (pWorldStays)
				{
					target.position = source.position;
					target.rotation = source.rotation;
				}
			}
			else if (source.parent != null)
			{
				target.localPosition = source.position;
				target.localRotation = source.rotation;
			}

			if (pParent == null || pParent.gameObject.inScene) clone.EnterScene();
			return map[pOriginal] as Object;
		}
		#endregion

		#region Serialized field copy (for Instantiate)
		const int maxDepth = 10;

		/// <summary>Copies the serialized fields of pSource into pTarget; references into the cloned tree are remapped.</summary>
		static void CopyFields(object pSource, object pTarget, Type pType, Dictionary<object, object> pMap, int pDepth)
		{
			Assembly engine = typeof(Object).Assembly;
			for (Type type = pType; type != null && type != typeof(object) && !Engine.IsCoreType(type); type = type.BaseType)
			{
				bool engineType = type.Assembly == engine;
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsLiteral) continue;
					if (!engineType && (!IsSerializedField(field) || !CanSerialize(field.FieldType))) continue;
					field.SetValue(pTarget, CloneValue(field.GetValue(pSource), pMap, pDepth));
				}
			}
			Behaviour sourceBehaviour = pSource as Behaviour;
			if (sourceBehaviour != null) ((Behaviour)pTarget).enabledFlag = sourceBehaviour.enabledFlag;
		}

		static bool IsSerializedField(FieldInfo pField)
		{
			if (pField.IsInitOnly || pField.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			return pField.IsPublic || pField.IsDefined(typeof(SerializeField), false);
		}

		static bool CanSerialize(Type pType)
		{
			if (pType.IsPrimitive || pType.IsEnum || pType == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(pType)) return true;
			if (pType.IsArray) return pType.GetArrayRank() == 1 && CanSerialize(pType.GetElementType());
			if (pType.IsGenericType && pType.GetGenericTypeDefinition() == typeof(List<>)) return CanSerialize(pType.GetGenericArguments()[0]);
			if (pType.Assembly == typeof(Object).Assembly && pType.IsValueType) return true;
			if (typeof(Delegate).IsAssignableFrom(pType) || typeof(IDictionary).IsAssignableFrom(pType)) return false;
			if (pType.IsAbstract || pType.IsInterface) return false;
			return pType.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CloneValue(object pValue, Dictionary<object, object> pMap, int pDepth)
		{
			// A null array, list or serializable class value stays null in the clone. Unity's
			// serializer instead gives an empty array or list, or a new instance of the class.
			if (pValue == null) return null;
			Object engineObject = pValue as Object;
			if (engineObject != null)
			{
				object mapped;
				return pMap.TryGetValue(engineObject, out mapped) ? mapped : pValue;
			}
			Type type = pValue.GetType();
			if (type.IsPrimitive || type.IsEnum || pValue is string) return pValue;
			if (type.Assembly == typeof(Object).Assembly && type.IsValueType) return pValue;
			if (pDepth >= maxDepth) return pValue;
			Array array = pValue as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), pMap, pDepth + 1), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)pValue) list.Add(CloneValue(item, pMap, pDepth + 1));
				return list;
			}
			if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(Dictionary<,>) || type.GetGenericTypeDefinition() == typeof(HashSet<>)))
			{
				// Engine components' own tables (Animator parameters): each clone gets its copy.
				return Activator.CreateInstance(type, pValue);
			}
			if (!CanSerialize(type)) return pValue;
			object target;
			if (type.IsValueType)
			{
				object boxed = Activator.CreateInstance(type);
				CopyFields(pValue, boxed, type, pMap, pDepth + 1);
				return boxed;
			}
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			target = ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
			CopyFields(pValue, target, type, pMap, pDepth + 1);
			return target;
		}
		#endregion
	}
}
