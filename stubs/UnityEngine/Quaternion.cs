// Stand-in for UnityEngine.Quaternion (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Rotation as a unit quaternion. Euler angles are in degrees and apply about Z, then X, then Y
	/// (q = qY * qX * qZ), in the engine's left-handed Y-up space.
	/// </summary>
	[Serializable]
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		private const double C_DEG2RAD = Math.PI / 180.0;
		private const double C_RAD2DEG = 180.0 / Math.PI;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		#region Euler angles
		public static Quaternion Euler(float x, float y, float z)
		{
			double hx = x * C_DEG2RAD * 0.5, hy = y * C_DEG2RAD * 0.5, hz = z * C_DEG2RAD * 0.5;
			double sx = Math.Sin(hx), cx = Math.Cos(hx);
			double sy = Math.Sin(hy), cy = Math.Cos(hy);
			double sz = Math.Sin(hz), cz = Math.Cos(hz);

			// qY * qX * qZ written out.
			return new Quaternion(
				(float)(cy * sx * cz + sy * cx * sz),
				(float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz),
				(float)(cy * cx * cz + sy * sx * sz));
		}

		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		/// <summary>The Z-X-Y Euler angles in degrees, each in [0, 360).</summary>
		public Vector3 eulerAngles
		{
			get
			{
				double qx = x, qy = y, qz = z, qw = w;
				double m02 = 2.0 * (qx * qz + qw * qy);
				double m22 = 1.0 - 2.0 * (qx * qx + qy * qy);
				double m12 = 2.0 * (qy * qz - qw * qx);
				double m10 = 2.0 * (qx * qy + qw * qz);
				double m11 = 1.0 - 2.0 * (qx * qx + qz * qz);
				double m00 = 1.0 - 2.0 * (qy * qy + qz * qz);
				double m20 = 2.0 * (qx * qz - qw * qy);

				double ex = Math.Asin(Math.Clamp(-m12, -1.0, 1.0));
				double ey, ez;
				if (Math.Abs(m12) < 0.9999999)
				{
					ey = Math.Atan2(m02, m22);
					ez = Math.Atan2(m10, m11);
				}
				else
				{
					// Gimbal lock: Y and Z share one axis, so Z is taken as 0.
					ey = Math.Atan2(-m20, m00);
					ez = 0.0;
				}
				return new Vector3(NormalizeAngle(ex * C_RAD2DEG), NormalizeAngle(ey * C_RAD2DEG), NormalizeAngle(ez * C_RAD2DEG));
			}
			set
			{
				this = Euler(value);
			}
		}

		private static float NormalizeAngle(double pDegrees)
		{
			float a = (float)(pDegrees % 360.0);
			if (a < 0f)
			{
				a += 360f;
			}
			return a >= 360f ? 0f : a;
		}
		#endregion

		#region Other constructions
		/// <summary>Rotation of angle degrees about axis.</summary>
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			if (n.sqrMagnitude == 0f)
			{
				return identity;
			}
			double half = angle * C_DEG2RAD * 0.5;
			float s = (float)Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

		/// <summary>Rotation whose forward (Z) is along forward and whose up (Y) is as close to upwards as possible.</summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			if (f.sqrMagnitude == 0f)
			{
				return identity;
			}
			Vector3 r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1E-12f)
			{
				// forward is parallel to up: take the shortest turn from Z to forward.
				return FromTo(Vector3.forward, f);
			}
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			return FromBasis(r, u, f);
		}

		/// <summary>Quaternion of the rotation matrix with columns r, u, f.</summary>
		private static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f)
		{
			double m00 = r.x, m01 = u.x, m02 = f.x;
			double m10 = r.y, m11 = u.y, m12 = f.y;
			double m20 = r.z, m21 = u.z, m22 = f.z;
			double trace = m00 + m11 + m22;
			double qx, qy, qz, qw;
			if (trace > 0.0)
			{
				double s = Math.Sqrt(trace + 1.0) * 2.0;
				qw = 0.25 * s;
				qx = (m21 - m12) / s;
				qy = (m02 - m20) / s;
				qz = (m10 - m01) / s;
			}
			else if (m00 > m11 && m00 > m22)
			{
				double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
				qw = (m21 - m12) / s;
				qx = 0.25 * s;
				qy = (m01 + m10) / s;
				qz = (m02 + m20) / s;
			}
			else if (m11 > m22)
			{
				double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
				qw = (m02 - m20) / s;
				qx = (m01 + m10) / s;
				qy = 0.25 * s;
				qz = (m12 + m21) / s;
			}
			else
			{
				double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
				qw = (m10 - m01) / s;
				qx = (m02 + m20) / s;
				qy = (m12 + m21) / s;
				qz = 0.25 * s;
			}
			return new Quaternion((float)qx, (float)qy, (float)qz, (float)qw);
		}

		/// <summary>Shortest rotation taking unit vector a onto unit vector b.</summary>
		private static Quaternion FromTo(Vector3 a, Vector3 b)
		{
			float dot = Vector3.Dot(a, b);
			if (dot < -0.999999f)
			{
				Vector3 axis = Vector3.Cross(Vector3.up, a);
				if (axis.sqrMagnitude < 1E-12f)
				{
					axis = Vector3.Cross(Vector3.right, a);
				}
				return AngleAxis(180f, axis);
			}
			Vector3 c = Vector3.Cross(a, b);
			Quaternion q = new Quaternion(c.x, c.y, c.z, 1f + dot);
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		/// <summary>The opposite rotation (conjugate of a unit quaternion).</summary>
		public static Quaternion Inverse(Quaternion rotation) => new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
		#endregion

		#region Operators
		/// <summary>Composition: lhs * rhs applies rhs first, then lhs.</summary>
		public static Quaternion operator *(Quaternion lhs, Quaternion rhs) => new Quaternion(
			lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
			lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
			lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
			lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);

		/// <summary>Rotates point by rotation.</summary>
		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			// v' = v + 2w (q x v) + 2 q x (q x v)
			float tx = 2f * (rotation.y * point.z - rotation.z * point.y);
			float ty = 2f * (rotation.z * point.x - rotation.x * point.z);
			float tz = 2f * (rotation.x * point.y - rotation.y * point.x);
			return new Vector3(
				point.x + rotation.w * tx + (rotation.y * tz - rotation.z * ty),
				point.y + rotation.w * ty + (rotation.z * tx - rotation.x * tz),
				point.z + rotation.w * tz + (rotation.x * ty - rotation.y * tx));
		}
		#endregion

		public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
	}
}
