// Stand-in for UnityEngine.Transform (Unity engine API), written from the project's call sites.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Position, rotation and scale of a GameObject and its place in the hierarchy.</summary>
	public class Transform : Component, IEnumerable
	{
		#region Fields
		Vector3 localPositionValue = new Vector3(0f, 0f, 0f);
		Quaternion localRotationValue = Quaternion.identity;
		Vector3 localScaleValue = new Vector3(1f, 1f, 1f);
		internal Transform parentRef;
		internal readonly List<Transform> children = new List<Transform>();
		#endregion

		internal Transform()
		{
		}

		#region Hierarchy
		/// <summary>Setting it is SetParent(value, true).</summary>
		public Transform parent
		{
			get { return parentRef; }
			set { SetParent(value, true); }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>A direct child by name; "a/b" walks down.</summary>
		public Transform Find(string n)
		{
			Transform current = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null) return null;
				current = next;
			}
			return current;
		}

		/// <summary>The direct children (a snapshot).</summary>
		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		/// <summary>With worldPositionStays the world pose is kept, otherwise the local values are.</summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == parentRef) return;
			for (Transform t = parent; t != null; t = t.parentRef)
			{
				if (t == this)
				{
					Debug.LogError("SetParent: a transform cannot become a child of itself or of its children.");
					return;
				}
			}
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			AttachTo(parent);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				localScale = parent == null ? worldScale : Divide(worldScale, parent.lossyScale);
			}
			if (gameObject.inScene && wasActive != gameObject.activeInHierarchy) Engine.Refresh(gameObject);
		}

		/// <summary>Links to a new parent, keeping the local values; no messages.</summary>
		internal void AttachTo(Transform pParent)
		{
			if (parentRef != null) parentRef.children.Remove(this);
			parentRef = pParent;
			if (pParent != null) pParent.children.Add(this);
		}

		internal virtual void CopyFrom(Transform pSource)
		{
			localPositionValue = pSource.localPositionValue;
			localRotationValue = pSource.localRotationValue;
			localScaleValue = pSource.localScaleValue;
		}
		#endregion

		#region Local values
		public Vector3 localPosition
		{
			get { return localPositionValue; }
			set { localPositionValue = value; }
		}

		public Quaternion localRotation
		{
			get { return localRotationValue; }
			set { localRotationValue = value; }
		}

		public Vector3 localScale
		{
			get { return localScaleValue; }
			set { localScaleValue = value; }
		}

		/// <summary>Local rotation in degrees, [0,360) on get.</summary>
		public Vector3 localEulerAngles
		{
			get { return localRotationValue.eulerAngles; }
			set { localRotationValue = Quaternion.Euler(value); }
		}
		#endregion

		#region World values
		public Vector3 position
		{
			get { return parentRef == null ? localPositionValue : parentRef.TransformPoint(localPositionValue); }
			set { localPositionValue = parentRef == null ? value : parentRef.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentRef == null ? localRotationValue : parentRef.rotation * localRotationValue; }
			set { localRotationValue = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
		}

		/// <summary>World rotation in degrees, [0,360) on get.</summary>
		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>World scale as the product of the local scales (rotation skew ignored).</summary>
		public Vector3 lossyScale
		{
			get { return parentRef == null ? localScaleValue : Vector3.Scale(parentRef.lossyScale, localScaleValue); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		/// <summary>Local point to world space.</summary>
		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = localRotationValue * Vector3.Scale(localScaleValue, position) + localPositionValue;
			return parentRef == null ? p : parentRef.TransformPoint(p);
		}

		/// <summary>World point to local space.</summary>
		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = parentRef == null ? position : parentRef.InverseTransformPoint(position);
			return Divide(Quaternion.Inverse(localRotationValue) * (p - localPositionValue), localScaleValue);
		}
		#endregion

		#region Rotation helpers
		/// <summary>Rotates by angle degrees about axis in local space.</summary>
		public void Rotate(Vector3 axis, float angle)
		{
			localRotationValue = localRotationValue * Quaternion.AngleAxis(angle, axis);
		}

		/// <summary>Turns forward toward the point, with world up.</summary>
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(direction, Vector3.up);
		}

		static Vector3 Divide(Vector3 pValue, Vector3 pScale)
		{
			return new Vector3(pScale.x == 0f ? 0f : pValue.x / pScale.x, pScale.y == 0f ? 0f : pValue.y / pScale.y, pScale.z == 0f ? 0f : pValue.z / pScale.z);
		}
		#endregion
	}
}
