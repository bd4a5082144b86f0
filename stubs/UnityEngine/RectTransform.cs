// Stand-in for UnityEngine.RectTransform (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Transform of a UI element: a rectangle from anchors, pivot and sizeDelta within the parent rectangle.</summary>
	public sealed class RectTransform : Transform
	{
		#region Fields
		Vector2 anchorMinValue = new Vector2(0.5f, 0.5f);
		Vector2 anchorMaxValue = new Vector2(0.5f, 0.5f);
		Vector2 pivotValue = new Vector2(0.5f, 0.5f);
		Vector2 sizeDeltaValue = new Vector2(100f, 100f);
		#endregion

		internal RectTransform()
		{
		}

		#region Layout values
		/// <summary>Lower-left anchor, as a fraction of the parent rectangle (set by the host when it builds UI).</summary>
		public Vector2 anchorMin
		{
			get { return anchorMinValue; }
			set { anchorMinValue = value; }
		}

		/// <summary>Upper-right anchor, as a fraction of the parent rectangle.</summary>
		public Vector2 anchorMax
		{
			get { return anchorMaxValue; }
			set { anchorMaxValue = value; }
		}

		public Vector2 pivot
		{
			get { return pivotValue; }
			set { pivotValue = value; }
		}

		/// <summary>Size beyond the span of the anchors.</summary>
		public Vector2 sizeDelta
		{
			get { return sizeDeltaValue; }
			set { sizeDeltaValue = value; }
		}

		/// <summary>Pivot position relative to the anchors' reference point (kept in localPosition).</summary>
		public Vector2 anchoredPosition
		{
			get
			{
				Vector2 reference = AnchorReference();
				Vector3 local = localPosition;
				return new Vector2(local.x - reference.x, local.y - reference.y);
			}
			set
			{
				Vector2 reference = AnchorReference();
				localPosition = new Vector3(value.x + reference.x, value.y + reference.y, localPosition.z);
			}
		}

		/// <summary>Upper-right corner relative to the upper-right anchor; setting it keeps the lower-left corner.</summary>
		public Vector2 offsetMax
		{
			get
			{
				Vector2 position = anchoredPosition;
				return new Vector2(position.x + sizeDeltaValue.x * (1f - pivotValue.x), position.y + sizeDeltaValue.y * (1f - pivotValue.y));
			}
			set
			{
				Vector2 delta = value - offsetMax;
				sizeDelta = sizeDeltaValue + delta;
				Vector2 position = anchoredPosition;
				anchoredPosition = new Vector2(position.x + delta.x * pivotValue.x, position.y + delta.y * pivotValue.y);
			}
		}

		/// <summary>The rectangle in local space (origin at the pivot).</summary>
		public Rect rect
		{
			get
			{
				Rect parentRect = ParentRect();
				float width = parentRect.width * (anchorMaxValue.x - anchorMinValue.x) + sizeDeltaValue.x;
				float height = parentRect.height * (anchorMaxValue.y - anchorMinValue.y) + sizeDeltaValue.y;
				return new Rect(-pivotValue.x * width, -pivotValue.y * height, width, height);
			}
		}
		#endregion

		#region Helpers
		/// <summary>Parent rectangle; an empty one without a RectTransform parent.</summary>
		Rect ParentRect()
		{
			RectTransform parentRect = parent as RectTransform;
			return parentRect != null ? parentRect.rect : new Rect(0f, 0f, 0f, 0f);
		}

		/// <summary>Point in the parent's space that anchoredPosition is measured from.</summary>
		Vector2 AnchorReference()
		{
			Rect p = ParentRect();
			float x = anchorMinValue.x + (anchorMaxValue.x - anchorMinValue.x) * pivotValue.x;
			float y = anchorMinValue.y + (anchorMaxValue.y - anchorMinValue.y) * pivotValue.y;
			return new Vector2(p.x + p.width * x, p.y + p.height * y);
		}

		internal override void CopyFrom(Transform pSource)
		{
			base.CopyFrom(pSource);
			RectTransform source = pSource as RectTransform;
			if (source == null) return;
			anchorMinValue = source.anchorMinValue;
			anchorMaxValue = source.anchorMaxValue;
			pivotValue = source.pivotValue;
			sizeDeltaValue = source.sizeDeltaValue;
		}
		#endregion
	}
}
