// Stand-in for UnityEngine.Rect (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>Axis-aligned rectangle given by position (x, y) and size (width, height).</summary>
	[Serializable]
	public struct Rect
	{
		private float m_XMin;
		private float m_YMin;
		private float m_Width;
		private float m_Height;

		public Rect(float x, float y, float width, float height)
		{
			m_XMin = x;
			m_YMin = y;
			m_Width = width;
			m_Height = height;
		}

		/// <summary>(position, size), not (min, max).</summary>
		public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }

		/// <summary>Setting x moves the rect; the width is kept.</summary>
		public float x
		{
			get => m_XMin;
			set => m_XMin = value;
		}

		public float y
		{
			get => m_YMin;
			set => m_YMin = value;
		}

		public float width
		{
			get => m_Width;
			set => m_Width = value;
		}

		public float height
		{
			get => m_Height;
			set => m_Height = value;
		}

		/// <summary>Half-open: the lower edges are inside, the upper edges (x + width, y + height) are not.</summary>
		public bool Contains(Vector2 point) =>
			point.x >= m_XMin && point.x < m_XMin + m_Width && point.y >= m_YMin && point.y < m_YMin + m_Height;

		public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
	}
}
