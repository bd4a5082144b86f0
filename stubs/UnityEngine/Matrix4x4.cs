// Stand-in for UnityEngine.Matrix4x4 (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>4x4 matrix (row, column); the project only saves and restores it as GUI.matrix.</summary>
	public struct Matrix4x4
	{
		public float m00, m01, m02, m03;
		public float m10, m11, m12, m13;
		public float m20, m21, m22, m23;
		public float m30, m31, m32, m33;

		public static Matrix4x4 identity => new Matrix4x4 { m00 = 1f, m11 = 1f, m22 = 1f, m33 = 1f };
	}
}
