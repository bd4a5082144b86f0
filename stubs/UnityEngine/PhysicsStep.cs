// Stand-in helper for the Unity engine's physics step (not Unity API): moves the bodies and sends the contact messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The plain part of the physics simulation that the game relies on, run once per fixed step
	/// after FixedUpdate. A body that is not kinematic goes to the position its scripts gave it
	/// (Rigidbody.position) and, with useGravity, falls; both moves are sweeps that stop at
	/// colliders, and a body caught a little in a collider is first pushed out of it. New touches
	/// send OnCollisionEnter; overlaps with triggers send OnTriggerEnter, OnTriggerStay and
	/// OnTriggerExit. There are no forces and no bounce.
	/// </summary>
	internal static class PhysicsStep
	{
		/// <summary>Physics.gravity's default (m/s²).</summary>
		private const float C_GRAVITY = 9.81f;

		/// <summary>A swept body stops this far before the collider and still counts as touching it.</summary>
		private const float C_CONTACT = 0.01f;

		/// <summary>An overlapping body is pushed out in steps this long, at most C_PUSH_STEPS of them.</summary>
		private const float C_PUSH_STEP = 0.05f;
		private const int C_PUSH_STEPS = 6;

		private static readonly Vector3[] pushDirections = { Vector3.up, Vector3.right, Vector3.left, Vector3.forward, Vector3.back };

		/// <summary>Every body made and not yet destroyed.</summary>
		private static readonly List<Rigidbody> bodies = new List<Rigidbody>();

		/// <summary>Collision pairs (body's collider, other collider) touching at the last step.</summary>
		private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		/// <summary>Trigger pairs (body's collider, other collider) overlapping at the last step.</summary>
		private static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>();

		internal static void Add(Rigidbody pBody)
		{
			bodies.Add(pBody);
		}

		/// <summary>One physics step of pDeltaTime seconds.</summary>
		internal static void Simulate(float pDeltaTime)
		{
			bodies.RemoveAll(b => b == null);
			HashSet<(Collider, Collider)> lContacts = new HashSet<(Collider, Collider)>();
			foreach (Rigidbody lBody in bodies.ToArray())
			{
				if (!lBody.gameObject.inScene || !lBody.gameObject.activeInHierarchy)
				{
					lBody.TakeTarget(out Vector3 _);
					lBody.fallSpeed = 0f;
					continue;
				}

				bool lMoved = lBody.TakeTarget(out Vector3 lTarget);
				if (lBody.isKinematic)
				{
					if (lMoved)
						lBody.transform.position = lTarget;
					continue;
				}

				Vector3 lDelta = lMoved ? lTarget - lBody.transform.position : Vector3.zero;
				PushOut(lBody);
				Collider lOwn = MainCollider(lBody);
				if (lMoved)
				{
					// Up first and down last, so a hop onto a block clears it before moving on.
					if (lDelta.y > 0f)
						Move(lBody, new Vector3(0f, lDelta.y, 0f), lOwn, lContacts);
					Move(lBody, new Vector3(lDelta.x, 0f, lDelta.z), lOwn, lContacts);
					if (lDelta.y < 0f)
						Move(lBody, new Vector3(0f, lDelta.y, 0f), lOwn, lContacts);
				}

				if (lBody.useGravity)
				{
					lBody.fallSpeed += C_GRAVITY * pDeltaTime;
					if (Move(lBody, new Vector3(0f, -lBody.fallSpeed * pDeltaTime, 0f), lOwn, lContacts))
						lBody.fallSpeed = 0f;
				}
				else
					lBody.fallSpeed = 0f;
			}

			foreach ((Collider lOwn, Collider lOther) in lContacts)
			{
				if (lOwn != null && lOther != null && !contacts.Contains((lOwn, lOther)) && !contacts.Contains((lOther, lOwn)))
				{
					SendTo(lOwn, "OnCollisionEnter", new Collision { collider = lOther });
					SendTo(lOther, "OnCollisionEnter", new Collision { collider = lOwn });
				}
			}
			contacts = lContacts;

			StepTriggers();
		}

		/// <summary>Moves the body by pStep or up to the first collider in the way; true if one was in the way.</summary>
		private static bool Move(Rigidbody pBody, Vector3 pStep, Collider pOwn, HashSet<(Collider, Collider)> pContacts)
		{
			float lDistance = pStep.magnitude;
			if (lDistance <= 0f)
				return false;

			if (pBody.SweepTest(pStep / lDistance, out RaycastHit lHit, lDistance + C_CONTACT, QueryTriggerInteraction.Ignore))
			{
				pBody.transform.position += pStep * (Math.Max(0f, lHit.distance - C_CONTACT) / lDistance);
				if (pOwn != null && !pContacts.Contains((lHit.collider, pOwn)))
					pContacts.Add((pOwn, lHit.collider));
				// The others it stops against there too (a block's box in its chunk's mesh, say): the engine sends a collision for each.
				if (pOwn != null && pOwn.GetShape(out PhysicsQuery.Shape lShape))
				{
					foreach (Collider lOther in PhysicsQuery.OverlapBox(lShape.Shrunk(C_CONTACT).Moved(pStep / lDistance * (2f * C_CONTACT)), -1, QueryTriggerInteraction.Ignore))
					{
						if (lOther.attachedRigidbody != pBody && !pContacts.Contains((lOther, pOwn)))
							pContacts.Add((pOwn, lOther));
					}
				}
				return true;
			}

			pBody.transform.position += pStep;
			return false;
		}

		/// <summary>
		/// A body that overlaps a collider (it turned a corner into a block, say) is put at the
		/// nearest free place up, sideways or back, at most 0.3 m away; deeper, it stays.
		/// </summary>
		private static void PushOut(Rigidbody pBody)
		{
			if (!pBody.SweepTest(Vector3.zero, out RaycastHit _, 0f, QueryTriggerInteraction.Ignore))
				return;

			Vector3 lStart = pBody.transform.position;
			for (int lSteps = 1; lSteps <= C_PUSH_STEPS; lSteps++)
			{
				foreach (Vector3 lDirection in pushDirections)
				{
					pBody.transform.position = lStart + lDirection * (lSteps * C_PUSH_STEP);
					if (!pBody.SweepTest(Vector3.zero, out RaycastHit _, 0f, QueryTriggerInteraction.Ignore))
						return;
				}
			}

			pBody.transform.position = lStart;
		}

		/// <summary>The first solid collider on the body's object: the one a Collision names for the other side.</summary>
		private static Collider MainCollider(Rigidbody pBody)
		{
			foreach (Component lComponent in pBody.gameObject.components)
			{
				if (lComponent is Collider lCollider && lCollider.takesPart && !lCollider.isTrigger)
					return lCollider;
			}

			return null;
		}

		/// <summary>Pairs of a body's collider and another collider, one of them a trigger, that overlap.</summary>
		private static void StepTriggers()
		{
			List<Collider> lLive = new List<Collider>(PhysicsQuery.Live());
			HashSet<(Collider, Collider)> lNow = new HashSet<(Collider, Collider)>();
			foreach (Collider lOwn in lLive)
			{
				Rigidbody lBody = lOwn.attachedRigidbody;
				if (lBody == null || !lOwn.GetShape(out PhysicsQuery.Shape lShape))
					continue;

				lShape.GetAabb(out Vector3 lMin, out Vector3 lMax);
				foreach (Collider lOther in lLive)
				{
					if (!(lOwn.isTrigger || lOther.isTrigger) || lOther.attachedRigidbody == lBody || lNow.Contains((lOther, lOwn)))
						continue;

					if (lOther.GetShape(out PhysicsQuery.Shape lOtherShape))
					{
						lOtherShape.GetAabb(out Vector3 lOtherMin, out Vector3 lOtherMax);
						if (!PhysicsQuery.AabbOverlap(lMin, lMax, lOtherMin, lOtherMax))
							continue;
					}

					if (lOther.OverlapShape(lShape))
						lNow.Add((lOwn, lOther));
				}
			}

			foreach ((Collider lOwn, Collider lOther) in lNow)
			{
				string lMessage = triggers.Remove((lOwn, lOther)) || triggers.Remove((lOther, lOwn)) ? "OnTriggerStay" : "OnTriggerEnter";
				SendTo(lOwn, lMessage, lOther);
				SendTo(lOther, lMessage, lOwn);
			}

			// What is left of the last step's pairs no longer overlaps.
			foreach ((Collider lOwn, Collider lOther) in triggers)
			{
				if (lOwn != null && lOther != null)
				{
					SendTo(lOwn, "OnTriggerExit", lOther);
					SendTo(lOther, "OnTriggerExit", lOwn);
				}
			}
			triggers = lNow;
		}

		/// <summary>
		/// Sends a contact message to the scripts on the collider's object and, if it is another
		/// one, on its body's object (disabled scripts too, as the engine does).
		/// </summary>
		private static void SendTo(Collider pCollider, string pMessage, object pArgument)
		{
			GameObject lObject = pCollider.gameObject;
			Send(lObject, pMessage, pArgument);
			Rigidbody lBody = pCollider.attachedRigidbody;
			if (lBody != null && lBody.gameObject != lObject)
				Send(lBody.gameObject, pMessage, pArgument);
		}

		/// <summary>Calls the message on every awake script of the object (also used for animation events).</summary>
		internal static void Send(GameObject pObject, string pMessage, params object[] pArguments)
		{
			if (pObject == null || !pObject.activeInHierarchy)
				return;

			foreach (Component lComponent in pObject.components.ToArray())
			{
				if (lComponent is MonoBehaviour lBehaviour && lBehaviour.awoken && !lBehaviour.destroyed)
					lBehaviour.Send(pMessage, pArguments);
			}
		}
	}
}
