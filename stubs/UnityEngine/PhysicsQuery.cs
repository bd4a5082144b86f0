// Stand-in helper for the Unity engine's physics queries (not Unity API): shape tests behind Physics and Rigidbody.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Geometry behind Physics.Raycast/OverlapBox and Rigidbody.SweepTest, and the list of colliders
	/// that take part (enabled colliders on active scene objects). The simulation is PhysicsStep.
	/// </summary>
	internal static class PhysicsQuery
	{
		/// <summary>
		/// A world-space oriented box (centre, unit axes, half extents) or, if isSphere, a sphere.
		/// </summary>
		internal struct Shape
		{
			public bool isSphere;
			public Vector3 center;
			public Vector3 axisX;
			public Vector3 axisY;
			public Vector3 axisZ;
			public Vector3 half;
			public float radius;

			public Shape Moved(Vector3 pOffset)
			{
				Shape lShape = this;
				lShape.center = center + pOffset;
				return lShape;
			}

			/// <summary>The same shape made smaller by pSkin on every side (not below zero).</summary>
			public Shape Shrunk(float pSkin)
			{
				Shape lShape = this;
				lShape.radius = Math.Max(0f, radius - pSkin);
				lShape.half = new Vector3(Math.Max(0f, half.x - pSkin), Math.Max(0f, half.y - pSkin), Math.Max(0f, half.z - pSkin));
				return lShape;
			}

			public float SmallestHalf => isSphere ? radius : Math.Min(half.x, Math.Min(half.y, half.z));

			public void GetAabb(out Vector3 pMin, out Vector3 pMax)
			{
				Vector3 lExtent;
				if (isSphere)
					lExtent = new Vector3(radius, radius, radius);
				else
					lExtent = new Vector3(
						half.x * Math.Abs(axisX.x) + half.y * Math.Abs(axisY.x) + half.z * Math.Abs(axisZ.x),
						half.x * Math.Abs(axisX.y) + half.y * Math.Abs(axisY.y) + half.z * Math.Abs(axisZ.y),
						half.x * Math.Abs(axisX.z) + half.y * Math.Abs(axisY.z) + half.z * Math.Abs(axisZ.z));

				pMin = center - lExtent;
				pMax = center + lExtent;
			}
		}

		/// <summary>Touching contacts closer than this are not reported by sweeps.</summary>
		private const float C_SKIN = 0.005f;

		private const float C_EPSILON = 1e-6f;

		/// <summary>Every collider made and not yet destroyed (assets and inactive ones included).</summary>
		private static readonly List<Collider> all = new List<Collider>();

		/// <summary>Buffer for the colliders taking part in the current query.</summary>
		private static readonly List<Collider> live = new List<Collider>();

		#region Registry
		internal static void Add(Collider pCollider)
		{
			all.Add(pCollider);
		}

		/// <summary>The colliders that are enabled, on active scene objects and not destroyed.</summary>
		internal static List<Collider> Live()
		{
			all.RemoveAll(c => c == null);
			live.Clear();
			foreach (Collider lCollider in all)
			{
				if (lCollider.takesPart)
					live.Add(lCollider);
			}

			return live;
		}

		/// <summary>Whether a query with this mask and trigger rule sees the collider.</summary>
		internal static bool Passes(Collider pCollider, int pLayerMask, QueryTriggerInteraction pTriggers)
		{
			if ((pLayerMask & (1 << pCollider.gameObject.layer)) == 0)
				return false;

			// The global default (Physics.queriesHitTriggers) is true.
			return !(pCollider.isTrigger && pTriggers == QueryTriggerInteraction.Ignore);
		}
		#endregion

		#region Queries
		/// <summary>The nearest hit of the ray within pMaxDistance, among the colliders that pass the filter.</summary>
		internal static bool Raycast(Vector3 pOrigin, Vector3 pDirection, float pMaxDistance, int pLayerMask, QueryTriggerInteraction pTriggers, out RaycastHit pHit)
		{
			pHit = new RaycastHit();
			if (pDirection.sqrMagnitude < C_EPSILON || !(pMaxDistance >= 0f))
				return false;

			Vector3 lDirection = pDirection.normalized;
			Collider lBest = null;
			float lBestDistance = pMaxDistance;
			Vector3 lBestNormal = Vector3.zero;

			foreach (Collider lCollider in Live())
			{
				if (!Passes(lCollider, pLayerMask, pTriggers))
					continue;

				if (lCollider.RaycastShape(pOrigin, lDirection, lBestDistance, out float lDistance, out Vector3 lNormal) && lDistance <= lBestDistance)
				{
					lBest = lCollider;
					lBestDistance = lDistance;
					lBestNormal = lNormal;
				}
			}

			if (lBest == null)
				return false;

			pHit = new RaycastHit(lBest, pOrigin + lDirection * lBestDistance, lBestNormal, lBestDistance);
			return true;
		}

		internal static Collider[] OverlapBox(Shape pBox, int pLayerMask, QueryTriggerInteraction pTriggers)
		{
			List<Collider> lResult = new List<Collider>();
			foreach (Collider lCollider in Live())
			{
				if (Passes(lCollider, pLayerMask, pTriggers) && lCollider.OverlapShape(pBox))
					lResult.Add(lCollider);
			}

			return lResult.ToArray();
		}

		/// <summary>
		/// Moves the body's solid box and sphere colliders along the direction and reports the first
		/// other collider they would touch. A zero direction only tests for overlap where they are.
		/// </summary>
		internal static bool Sweep(Rigidbody pBody, Vector3 pDirection, float pMaxDistance, QueryTriggerInteraction pTriggers, out RaycastHit pHit)
		{
			pHit = new RaycastHit();

			List<Collider> lLive = Live();
			List<Shape> lShapes = new List<Shape>();
			foreach (Collider lCollider in lLive)
			{
				if (!lCollider.isTrigger && lCollider.attachedRigidbody == pBody && lCollider.GetShape(out Shape lShape))
					lShapes.Add(lShape.Shrunk(C_SKIN));
			}

			if (lShapes.Count == 0)
				return false;

			bool lMoves = pDirection.sqrMagnitude >= C_EPSILON;
			Vector3 lDirection = lMoves ? pDirection.normalized : Vector3.zero;
			float lDistance = lMoves ? Math.Max(0f, pMaxDistance) : 0f;

			Collider lBest = null;
			Shape lBestShape = default;
			float lBestTime = float.PositiveInfinity;

			foreach (Collider lCollider in lLive.ToArray())
			{
				if (lCollider.attachedRigidbody == pBody || !Passes(lCollider, AllLayers, pTriggers))
					continue;

				foreach (Shape lShape in lShapes)
				{
					float lLimit = Math.Min(lDistance, lBestTime);
					if (lCollider.SweepShape(lShape, lDirection, lLimit, out float lTime) && lTime < lBestTime)
					{
						lBest = lCollider;
						lBestShape = lShape;
						lBestTime = lTime;
					}
				}
			}

			if (lBest == null)
				return false;

			Shape lAtContact = lBestShape.Moved(lDirection * lBestTime);
			lBest.GetContact(lAtContact, lDirection, out Vector3 lPoint, out Vector3 lNormal);
			pHit = new RaycastHit(lBest, lPoint, lNormal, lBestTime);
			return true;
		}

		private const int AllLayers = -1;

		/// <summary>
		/// The first time in [0, pDistance] at which the moving shape overlaps, found by stepping no
		/// further than the shape is thick and then halving the last step.
		/// </summary>
		internal static bool SweepByOverlap(Shape pShape, Vector3 pDirection, float pDistance, Vector3 pTargetMin, Vector3 pTargetMax, Func<Shape, bool> pOverlaps, out float pTime)
		{
			pTime = 0f;

			// The part of the path where the moving bounds meet the target bounds.
			pShape.GetAabb(out Vector3 lMin, out Vector3 lMax);
			float lEnter = 0f, lExit = pDistance;
			for (int i = 0; i < 3; i++)
			{
				float lLow = Get(pTargetMin, i) - Get(lMax, i);
				float lHigh = Get(pTargetMax, i) - Get(lMin, i);
				float lSpeed = Get(pDirection, i);
				if (Math.Abs(lSpeed) < C_EPSILON)
				{
					if (lLow > 0f || lHigh < 0f)
						return false;
					continue;
				}

				float t1 = lLow / lSpeed, t2 = lHigh / lSpeed;
				if (t1 > t2)
				{
					float lSwap = t1;
					t1 = t2;
					t2 = lSwap;
				}

				lEnter = Math.Max(lEnter, t1);
				lExit = Math.Min(lExit, t2);
				if (lEnter > lExit)
					return false;
			}

			if (lEnter <= 0f && pOverlaps(pShape))
				return true;

			if (pDistance <= 0f)
				return false;

			float lStep = Math.Min(0.1f, Math.Max(0.01f, pShape.SmallestHalf));
			float lPrevious = Math.Max(0f, lEnter - lStep);
			while (lPrevious < lExit)
			{
				float lNext = Math.Min(lPrevious + lStep, lExit);
				if (pOverlaps(pShape.Moved(pDirection * lNext)))
				{
					float lLow = lPrevious, lHigh = lNext;
					for (int i = 0; i < 16; i++)
					{
						float lMid = (lLow + lHigh) * 0.5f;
						if (pOverlaps(pShape.Moved(pDirection * lMid)))
							lHigh = lMid;
						else
							lLow = lMid;
					}

					pTime = lHigh;
					return true;
				}

				lPrevious = lNext;
			}

			return false;
		}
		#endregion

		#region Ray tests
		/// <summary>Entry of a ray into a box; no hit when the ray starts inside.</summary>
		internal static bool RayBox(Shape pBox, Vector3 pOrigin, Vector3 pDirection, float pMaxDistance, out float pDistance, out Vector3 pNormal)
		{
			pDistance = 0f;
			pNormal = Vector3.zero;
			float lEnter = float.NegativeInfinity, lExit = float.PositiveInfinity;
			Vector3 lToCenter = pBox.center - pOrigin;

			for (int i = 0; i < 3; i++)
			{
				Vector3 lAxis = Axis(pBox, i);
				float lHalf = Get(pBox.half, i);
				float e = Vector3.Dot(lAxis, lToCenter);
				float f = Vector3.Dot(lAxis, pDirection);

				if (Math.Abs(f) > C_EPSILON)
				{
					float t1 = (e + lHalf) / f, t2 = (e - lHalf) / f;
					if (t1 > t2)
					{
						float lSwap = t1;
						t1 = t2;
						t2 = lSwap;
					}

					if (t1 > lEnter)
					{
						lEnter = t1;
						pNormal = f > 0f ? -lAxis : lAxis;
					}

					lExit = Math.Min(lExit, t2);
					if (lEnter > lExit || lExit < 0f)
						return false;
				}
				else if (-e - lHalf > 0f || -e + lHalf < 0f)
					return false;
			}

			if (lEnter < 0f || lEnter > pMaxDistance)
				return false;

			pDistance = lEnter;
			return true;
		}

		/// <summary>Entry of a ray into a sphere; no hit when the ray starts inside.</summary>
		internal static bool RaySphere(Vector3 pCenter, float pRadius, Vector3 pOrigin, Vector3 pDirection, float pMaxDistance, out float pDistance, out Vector3 pNormal)
		{
			pDistance = 0f;
			pNormal = Vector3.zero;
			Vector3 m = pOrigin - pCenter;
			float b = Vector3.Dot(m, pDirection);
			float c = Vector3.Dot(m, m) - pRadius * pRadius;
			if (c <= 0f || b > 0f)
				return false;

			float lDiscriminant = b * b - c;
			if (lDiscriminant < 0f)
				return false;

			float t = -b - (float)Math.Sqrt(lDiscriminant);
			if (t > pMaxDistance)
				return false;

			pDistance = Math.Max(0f, t);
			pNormal = (pOrigin + pDirection * pDistance - pCenter).normalized;
			return true;
		}

		/// <summary>
		/// Ray against the front of a triangle (the side from which a, b, c run clockwise, normal
		/// Cross(b - a, c - a)); back faces are not hit.
		/// </summary>
		internal static bool RayTriangle(Vector3 a, Vector3 b, Vector3 c, Vector3 pOrigin, Vector3 pDirection, float pMaxDistance, out float pDistance, out Vector3 pNormal)
		{
			pDistance = 0f;
			Vector3 lEdge1 = b - a, lEdge2 = c - a;
			pNormal = Vector3.Cross(lEdge1, lEdge2);
			if (Vector3.Dot(pNormal, pDirection) >= 0f)
				return false;

			Vector3 p = Vector3.Cross(pDirection, lEdge2);
			float lDeterminant = Vector3.Dot(lEdge1, p);
			if (Math.Abs(lDeterminant) < 1e-12f)
				return false;

			float lInverse = 1f / lDeterminant;
			Vector3 s = pOrigin - a;
			float u = Vector3.Dot(s, p) * lInverse;
			if (u < 0f || u > 1f)
				return false;

			Vector3 q = Vector3.Cross(s, lEdge1);
			float v = Vector3.Dot(pDirection, q) * lInverse;
			if (v < 0f || u + v > 1f)
				return false;

			float t = Vector3.Dot(lEdge2, q) * lInverse;
			if (t < 0f || t > pMaxDistance)
				return false;

			pDistance = t;
			pNormal = pNormal.normalized;
			return true;
		}
		#endregion

		#region Overlap tests
		internal static bool ShapeShape(Shape a, Shape b)
		{
			if (a.isSphere && b.isSphere)
				return (a.center - b.center).sqrMagnitude <= (a.radius + b.radius) * (a.radius + b.radius);
			if (a.isSphere)
				return (ClosestOnBox(b, a.center) - a.center).sqrMagnitude <= a.radius * a.radius;
			if (b.isSphere)
				return (ClosestOnBox(a, b.center) - b.center).sqrMagnitude <= b.radius * b.radius;

			// Separating axes: the 3 + 3 face axes and the 9 edge cross products.
			Vector3 lOffset = b.center - a.center;
			for (int i = 0; i < 3; i++)
			{
				if (Separates(Axis(a, i), a, b, lOffset) || Separates(Axis(b, i), a, b, lOffset))
					return false;
			}

			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					Vector3 lAxis = Vector3.Cross(Axis(a, i), Axis(b, j));
					if (lAxis.sqrMagnitude > C_EPSILON && Separates(lAxis, a, b, lOffset))
						return false;
				}
			}

			return true;
		}

		internal static bool ShapeTriangle(Shape pShape, Vector3 a, Vector3 b, Vector3 c)
		{
			if (pShape.isSphere)
				return (ClosestOnTriangle(pShape.center, a, b, c) - pShape.center).sqrMagnitude <= pShape.radius * pShape.radius;

			// Separating axes: the box axes, the triangle normal and the 9 edge cross products.
			Vector3 lA = a - pShape.center, lB = b - pShape.center, lC = c - pShape.center;
			Vector3 lEdge0 = lB - lA, lEdge1 = lC - lB, lEdge2 = lA - lC;

			for (int i = 0; i < 3; i++)
			{
				if (SeparatesTriangle(Axis(pShape, i), pShape, lA, lB, lC))
					return false;
			}

			Vector3 lNormal = Vector3.Cross(lEdge0, lEdge1);
			if (lNormal.sqrMagnitude > 1e-12f && SeparatesTriangle(lNormal, pShape, lA, lB, lC))
				return false;

			for (int i = 0; i < 3; i++)
			{
				Vector3 lBoxAxis = Axis(pShape, i);
				foreach (Vector3 lEdge in new[] { lEdge0, lEdge1, lEdge2 })
				{
					Vector3 lAxis = Vector3.Cross(lEdge, lBoxAxis);
					if (lAxis.sqrMagnitude > 1e-12f && SeparatesTriangle(lAxis, pShape, lA, lB, lC))
						return false;
				}
			}

			return true;
		}

		private static bool Separates(Vector3 pAxis, Shape a, Shape b, Vector3 pOffset)
		{
			return Math.Abs(Vector3.Dot(pOffset, pAxis)) > Radius(a, pAxis) + Radius(b, pAxis);
		}

		private static bool SeparatesTriangle(Vector3 pAxis, Shape pBox, Vector3 a, Vector3 b, Vector3 c)
		{
			float pa = Vector3.Dot(a, pAxis), pb = Vector3.Dot(b, pAxis), pc = Vector3.Dot(c, pAxis);
			float r = Radius(pBox, pAxis);
			return Math.Min(pa, Math.Min(pb, pc)) > r || Math.Max(pa, Math.Max(pb, pc)) < -r;
		}

		/// <summary>Half the length of the box's projection onto the axis.</summary>
		private static float Radius(Shape pBox, Vector3 pAxis)
		{
			return pBox.half.x * Math.Abs(Vector3.Dot(pBox.axisX, pAxis))
				+ pBox.half.y * Math.Abs(Vector3.Dot(pBox.axisY, pAxis))
				+ pBox.half.z * Math.Abs(Vector3.Dot(pBox.axisZ, pAxis));
		}
		#endregion

		#region Closest points
		internal static Vector3 ClosestOnBox(Shape pBox, Vector3 pPoint)
		{
			Vector3 lOffset = pPoint - pBox.center;
			Vector3 lResult = pBox.center;
			for (int i = 0; i < 3; i++)
			{
				float lHalf = Get(pBox.half, i);
				float lAlong = Math.Min(Math.Max(Vector3.Dot(lOffset, Axis(pBox, i)), -lHalf), lHalf);
				lResult += Axis(pBox, i) * lAlong;
			}

			return lResult;
		}

		/// <summary>The outward face normal of the box on the side where the point lies furthest out.</summary>
		internal static Vector3 BoxFaceNormal(Shape pBox, Vector3 pPoint)
		{
			Vector3 lOffset = pPoint - pBox.center;
			Vector3 lNormal = pBox.axisY;
			float lBest = float.NegativeInfinity;
			for (int i = 0; i < 3; i++)
			{
				float lAlong = Vector3.Dot(lOffset, Axis(pBox, i));
				float lRatio = Math.Abs(lAlong) / Math.Max(Get(pBox.half, i), C_EPSILON);
				if (lRatio > lBest)
				{
					lBest = lRatio;
					lNormal = lAlong >= 0f ? Axis(pBox, i) : -Axis(pBox, i);
				}
			}

			return lNormal;
		}

		internal static Vector3 ClosestOnTriangle(Vector3 p, Vector3 a, Vector3 b, Vector3 c)
		{
			Vector3 ab = b - a, ac = c - a, ap = p - a;
			float d1 = Vector3.Dot(ab, ap), d2 = Vector3.Dot(ac, ap);
			if (d1 <= 0f && d2 <= 0f)
				return a;

			Vector3 bp = p - b;
			float d3 = Vector3.Dot(ab, bp), d4 = Vector3.Dot(ac, bp);
			if (d3 >= 0f && d4 <= d3)
				return b;

			float vc = d1 * d4 - d3 * d2;
			if (vc <= 0f && d1 >= 0f && d3 <= 0f)
				return a + ab * (d1 / (d1 - d3));

			Vector3 cp = p - c;
			float d5 = Vector3.Dot(ab, cp), d6 = Vector3.Dot(ac, cp);
			if (d6 >= 0f && d5 <= d6)
				return c;

			float vb = d5 * d2 - d1 * d6;
			if (vb <= 0f && d2 >= 0f && d6 <= 0f)
				return a + ac * (d2 / (d2 - d6));

			float va = d3 * d6 - d5 * d4;
			if (va <= 0f && (d4 - d3) >= 0f && (d5 - d6) >= 0f)
				return b + (c - b) * ((d4 - d3) / ((d4 - d3) + (d5 - d6)));

			float lDenominator = 1f / (va + vb + vc);
			return a + ab * (vb * lDenominator) + ac * (vc * lDenominator);
		}
		#endregion

		#region Helpers
		/// <summary>The world pose of a transform: position, rotation and the product of the scales up the hierarchy.</summary>
		internal static void GetPose(Transform pTransform, out Vector3 pPosition, out Quaternion pRotation, out Vector3 pScale)
		{
			pPosition = pTransform.position;
			pRotation = pTransform.rotation;
			pScale = Vector3.one;
			for (Transform t = pTransform; t != null; t = t.parent)
				pScale = Vector3.Scale(pScale, t.localScale);
		}

		internal static bool AabbOverlap(Vector3 pMinA, Vector3 pMaxA, Vector3 pMinB, Vector3 pMaxB)
		{
			return pMinA.x <= pMaxB.x && pMaxA.x >= pMinB.x
				&& pMinA.y <= pMaxB.y && pMaxA.y >= pMinB.y
				&& pMinA.z <= pMaxB.z && pMaxA.z >= pMinB.z;
		}

		/// <summary>Whether the ray meets the box [pMin, pMax] within pMaxDistance.</summary>
		internal static bool RayAabb(Vector3 pMin, Vector3 pMax, Vector3 pOrigin, Vector3 pDirection, float pMaxDistance)
		{
			float lEnter = 0f, lExit = pMaxDistance;
			for (int i = 0; i < 3; i++)
			{
				float o = Get(pOrigin, i), d = Get(pDirection, i);
				if (Math.Abs(d) < C_EPSILON)
				{
					if (o < Get(pMin, i) || o > Get(pMax, i))
						return false;
					continue;
				}

				float t1 = (Get(pMin, i) - o) / d, t2 = (Get(pMax, i) - o) / d;
				lEnter = Math.Max(lEnter, Math.Min(t1, t2));
				lExit = Math.Min(lExit, Math.Max(t1, t2));
				if (lEnter > lExit)
					return false;
			}

			return true;
		}

		internal static float Get(Vector3 v, int i)
		{
			return i == 0 ? v.x : (i == 1 ? v.y : v.z);
		}

		private static Vector3 Axis(Shape pBox, int i)
		{
			return i == 0 ? pBox.axisX : (i == 1 ? pBox.axisY : pBox.axisZ);
		}
		#endregion
	}
}
