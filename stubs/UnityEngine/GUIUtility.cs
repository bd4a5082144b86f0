// Stand-in for UnityEngine.GUIUtility (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>Helpers for the immediate-mode GUI.</summary>
	public static class GUIUtility
	{
		/// <summary>Makes GUI.matrix rotate later drawing by angle degrees about pivot (screen pixels).</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			double lRadians = angle * Math.PI / 180.0;
			float c = (float)Math.Cos(lRadians), s = (float)Math.Sin(lRadians);

			// Translate(pivot) * RotateZ(angle) * Translate(-pivot), in the plane.
			Matrix4x4 lRotation = Matrix4x4.identity;
			lRotation.m00 = c;
			lRotation.m01 = -s;
			lRotation.m10 = s;
			lRotation.m11 = c;
			lRotation.m03 = pivotPoint.x - (c * pivotPoint.x - s * pivotPoint.y);
			lRotation.m13 = pivotPoint.y - (s * pivotPoint.x + c * pivotPoint.y);
			GUI.matrix = Multiply(lRotation, GUI.matrix);
		}

		private static Matrix4x4 Multiply(Matrix4x4 a, Matrix4x4 b)
		{
			float[] lA = ToArray(a), lB = ToArray(b), lR = new float[16];
			for (int lRow = 0; lRow < 4; lRow++)
			{
				for (int lColumn = 0; lColumn < 4; lColumn++)
				{
					float lSum = 0f;
					for (int k = 0; k < 4; k++)
						lSum += lA[lRow * 4 + k] * lB[k * 4 + lColumn];
					lR[lRow * 4 + lColumn] = lSum;
				}
			}

			return new Matrix4x4
			{
				m00 = lR[0], m01 = lR[1], m02 = lR[2], m03 = lR[3],
				m10 = lR[4], m11 = lR[5], m12 = lR[6], m13 = lR[7],
				m20 = lR[8], m21 = lR[9], m22 = lR[10], m23 = lR[11],
				m30 = lR[12], m31 = lR[13], m32 = lR[14], m33 = lR[15],
			};
		}

		private static float[] ToArray(Matrix4x4 m)
		{
			return new[] { m.m00, m.m01, m.m02, m.m03, m.m10, m.m11, m.m12, m.m13, m.m20, m.m21, m.m22, m.m23, m.m30, m.m31, m.m32, m.m33 };
		}
	}
}
