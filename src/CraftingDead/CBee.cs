/*
 * A flying enemy NPC. Gravity is off, and its velocity is recomputed as its facing direction times
 * speed, so the pitch of its facing decides whether it climbs or sinks. While moving forward it
 * measures its height above the ground beneath it, and it turns back once it climbs past
 * maxHeight. Random day and night decisions choose between idling, turning and walking. When a
 * chased player is out of reach, it either keeps flying or handles whatever blocks the way. Death
 * switches to a second collider, and re-enabling switches back.
 */
using System;
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
	public sealed class CBee : CEnemyNpc
	{
		[SerializeField, Tooltip("Collider, ktery nekoliduje s hracem pri smrti NPC.")]
		private Collider deathCollider;

		[SerializeField, Tooltip("Maximalni vyska, do ktere muze vcela litat. Musi byt vetsi nez 0.")]
		private float maxHeight;

		#region MonoBehaviour

		private void Awake()
		{
			base.Awake();
		}

		/// <summary>
		/// Restores the live state on every enable, undoing the collider swap made in
		/// DeathAnimation. A pooled instance that is reused therefore starts solid and without
		/// gravity.
		/// </summary>
		private void OnEnable()
		{
			base.OnEnable();
			body.useGravity = false;
			mainCollider.enabled = true;
			deathCollider.enabled = false;
		}

		#endregion

		#region attacking methods 

		/// <summary>
		/// When HaveSpace(0, size.y - 1) reports room, the bee keeps flying and returns true; it
		/// only re-faces the player when no pathfinding is running. Otherwise it inspects the
		/// object its raycast hit and returns false.
		/// </summary>
		protected override bool OnPlayerOutOfDamageWhileFollowing()
		{
			if (HaveSpace(0, size.y - 1))
			{
				if (!isPathFindingActive)
				{
					LookAtPlayer(false);
				}
				RecomputeVelocity();
				return true;
			}

			var info = CUtility.GetDamagedObjectInfo(FindRaycastHit(0, size.y - 1, true), gameController.world);
			// Another enemy NPC in the way makes the bee look for another route; anything else
			// that can be damaged becomes its attack target.
			if (info.damageable is CEnemyNpc)
			{
				FindOtherWay(ECompositeDirection.None);
			}
			else
			{
				SetAttackingTarget(info.damageable, true);
			}
			return false;
		}

		#endregion

		#region private methods

		/// <summary>
		/// Samples blocks at the rounded x,z in steps of 1, from the bee's own height down to 0.
		/// The first block found gives the gap. Example: pos.y = 5.3 with the first block at y = 2
		/// is found at f = 2.3, which returns 3.0. If no block is found, or pos.y is below 0, the
		/// result is pos.y itself.
		/// </summary>
		public float GetHeight()
		{
			var world = gameController.world;
			var pos = transform.position;
			var wPos = new CPosition3((int)Math.Round(pos.x), 0, (int)Math.Round(pos.z));
			for (float f = pos.y; f >= 0; f -= 1)
			{
				wPos.y = (int)f;
				if (world.GetBlock(wPos, true) != null)
				{
					return pos.y - f;
				}
			}

			return pos.y;
		}

		protected override void ProcessMovingForward()
		{
			CastHeightRays();

			// Negates all three components, so the bee heads back down and also reverses its
			// horizontal direction.
			if (velocity.y > 0 && GetHeight() > maxHeight)
			{
				velocity = -velocity;
			}
		}

		#endregion

		#region CNpcBase implementation

		public override void SetLookingDirection(Vector3 pLookAtVec)
		{
			// LookAt aims at a world point. Velocity is refreshed only while moving, because it is
			// derived from transform.forward.
			transform.LookAt(pLookAtVec);
			if (isInMove)
			{
				RecomputeVelocity();
			}
		}

		protected override void DeathAnimation()
		{
			mainCollider.enabled = false;
			deathCollider.enabled = true;
			base.DeathAnimation();
		}

		protected override void RecomputeVelocity()
		{
			// Includes a vertical part, since the bee has no gravity; this is what
			// ProcessMovingForward tests with velocity.y.
			velocity = transform.forward * speed;
		}

		protected override void MakeRandomDecisionInDay(bool pForced)
		{
			// Forced calls draw from [0, 0.004), so they always reach one of the branches below.
			// Unforced calls reach one only for values under 0.004, about 0.4% of draws.
			float randValue = pForced ? UnityEngine.Random.Range(0f, 0.004f) : UnityEngine.Random.value;
			if (randValue < 0.001f)
			{
				switch (movingState)
				{
					case EMovingState.Standing:
						SetRandomLookingDirection(true);
						break;

					case EMovingState.Walking:
						SetIdle();
						break;
				}

				return;
			}

			if (randValue < 0.002f)
			{
				SetRandomLookingDirection(false);
				MoveForward(EMovingState.Walking, false);
			}
			else if (randValue < 0.004f)
			{
				SetRandomLookingDirection(true);
				MoveForward(EMovingState.Walking, false);
			}
		}

		protected override void MakeRandomDecisionAtNight(bool pForced)
		{
			// The forced range [0, 0.012) fully covers the default branch, but a Standing or
			// Walking bee does nothing for forced values of 0.006 and above.
			float randValue = pForced ? UnityEngine.Random.Range(0f, 0.012f) : UnityEngine.Random.value;
			switch (movingState)
			{
				case EMovingState.Standing:
					if (randValue < 0.003f)
					{
						SetRandomLookingDirection(false);
						MoveForward(EMovingState.Walking, false);
					}
					else if (randValue < 0.006f)
					{
						LookAtPlayer(false);
						MoveForward(EMovingState.Walking, false);
					}

					break;

				case EMovingState.Walking:
					if (randValue < 0.002f)
					{
						SetIdle();
					}
					else if (randValue < 0.004f)
					{
						SetRandomLookingDirection(false);
					}
					else if (randValue < 0.006f)
					{
						LookAtPlayer(false);
					}

					break;

				default:
					if (randValue < 0.008f)
					{
						SetRandomLookingDirection(false);
						MoveForward(EMovingState.Walking, false);
					}
					else if (randValue < 0.012f)
					{
						SetRandomLookingDirection(true);
						MoveForward(EMovingState.Walking, false);
					}

					break;

			}
		}

		#endregion
	}
}
