/*
 * Runs a passive NPC that wanders on random decisions, flees from whatever hurt it, and may graze.
 * Damage with a source sets runningAway for RUNNING_AWAY_TIME seconds, which suppresses random
 * decisions until StopRunningAway idles it. Eat locks the grass block under the NPC and enters
 * Eating; a later random decision calls CompleteEat, which turns it to dirt and restores grass
 * after 10 seconds. Each update, a moving NPC turns away from a block hit by a short forward
 * sweep.
 */
using System;
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
	public partial class CFriendlyNpc : CNpcBase
	{
		private const float MAX_DISTANCE_TO_RUN = 5f;
		private const float RUNNING_AWAY_TIME = 5f;

		[SerializeField, Tooltip("Ci moze zrat travu")]
		protected bool eatsGrass;

		private CBlock eatingBlock;
		private bool runningAway;

		#region COverride

		/// <returns>True when NPC died else false.</returns>
		public override bool GetDamage(DamageInfo pDamageInfo, Boolean pInstantKill = false)
		{
			base.GetDamage(pDamageInfo, pInstantKill);
			if (damageHandler.Dead)
			{
				base.OnNpcDied(pDamageInfo);
				return true;
			}

			if (pDamageInfo.source)
			{
				// The meal is broken off: the grass stays and the NPC may eat again.
				if (movingState == EMovingState.Eating)
					eatingBlock = null;
				runningAway = true;
				this.Timer(StopRunningAway, RUNNING_AWAY_TIME, true);
				Vector3 target = pDamageInfo.source.attacker.position;
				SetMovingState(EMovingState.Running);
				// An attacker closer than MAX_DISTANCE_TO_RUN is fled directly by looking at the
				// point mirrored through the NPC; a farther one only triggers a random heading.
				if (CVector3.Distance3D(transform.position, target) < MAX_DISTANCE_TO_RUN)
					SetLookingDirection(2*transform.position - target);
				else
					SetRandomLookingDirection();
			}
			return false;
		}

		protected override void OnNpcDied(DamageInfo pDamageInfo)
		{
			// Clears runningAway before the base death handling.
			StopRunningAway();
			base.OnNpcDied(pDamageInfo);
		}

		#endregion

		#region Behaviour

		protected override void UpdateBehavior()
		{
			if (!runningAway)
				MakeRandomDecision();

			RaycastHit hit;
			if (isInMove && body.SweepTest(transform.forward, out hit, 0.5f, QueryTriggerInteraction.Ignore) && hit.IsBlock())
				SetLookingDirection(2*transform.position - hit.point);
		}

		private void StopRunningAway()
		{
			runningAway = false;
			if (alive)
				SetIdle();
		}

		#region Moving Forward

		protected override void ProcessMovingForward()
		{
			jumping = false;
			CastHeightRays();
			// Turns at once when there is no head room ahead, before any jump check.
			if (!HaveSpace(1, size.y - 1))
			{
				SetRandomLookingDirection();
				return;
			}
			if (!IsColliderInFront()) //ak je pred nami pokracujeme rovno
			{
				// tu je TOLERANCIA 10 frontObstacleCounter, lebo ak tam ostane aspon 1, tak by nerobil nic
				if (frontObjectCounter >= 10)
					SetIdle();
				else
					SetRandomLookingDirection();
				return;
			}
			// A hit within 0.3 height is jumped only with space above; otherwise the NPC turns.
			if (HitCollider(0, 0.3f))
			{
				if (HaveSpace(1, 0.3f, size.y))
					jumping = true;
				else
					SetRandomLookingDirection();
			}
		}

		#endregion

		#endregion

		#region Random Decision

		protected void Eat()
		{
			if (eatsGrass && eatingBlock == null)
			{
				Vector3 pos = transform.position;
				// Rounds each coordinate up, e.g. position (1.2, 4, -0.5) gives block (2, 4, 0);
				// only grass starts Eating, anything else is released.
				eatingBlock = gameController.world.GetBlock(new CPosition3((int) Math.Ceiling(pos.x), (int) Math.Ceiling(pos.y),
					(int) Math.Ceiling(pos.z)), true);
				if (eatingBlock != null && eatingBlock.type == EBlockType.Grass)
					SetMovingState(EMovingState.Eating);
				else
					eatingBlock = null;
			}
		}

		protected void MoveForward(bool pRunning)
		{
			SetMovingState(pRunning ? EMovingState.Running : EMovingState.Walking);
		}

		protected override void MakeRandomDecision(bool pForced = false)
		{
			// Forced draws stay below 0.004 so some branch always fires; unforced, each branch is
			// roughly a 0.1% chance per call.
			float chance = pForced ? UnityEngine.Random.Range(0f, 0.004f) : UnityEngine.Random.value;
			switch (movingState)
			{
				case EMovingState.Standing:
					if (chance < 0.001f)
						SetRandomLookingDirection();
					else if (chance < 0.002f)
						Eat();
					else if (chance < 0.003f)
						MoveForward(true);
					else if (chance < 0.004f)
					{
						SetRandomLookingDirection();
						MoveForward(false);
					}
					break;

				case EMovingState.Walking:
					if (chance < 0.001f)
						SetIdle();
					else if (chance < 0.002f)
						MoveForward(true);
					else if (chance < 0.003f)
						Eat();
					else if (chance < 0.004f)
						SetRandomLookingDirection();
					break;

				case EMovingState.Running:
					if (chance < 0.002f)
						SetIdle();
					else if (chance < 0.004f)
						MoveForward(false);
					break;

				case EMovingState.Eating:
					if (chance < 0.001f)
					{
						CompleteEat();
						SetRandomLookingDirection();
						MoveForward(false);
					}
					break;
			}
		}

		protected void CompleteEat()
		{
			// Needs eatingBlock set by Eat. The regrowth callback reads the field when it fires
			// and then clears it, so Eat stays blocked for those 10 seconds.
			eatingBlock.SetBlock(EBlockType.Dirt);
			eatingBlock.chunk.UpdateNext();
			eatingBlock.chunk.Timer(() => // tzv. regenerating
			{
				eatingBlock.type = EBlockType.Grass;
				eatingBlock.chunk.UpdateNext();
				eatingBlock = null;
			}, 10f, true);
		}

		#endregion

		protected override void ResetAnimations()
		{
			anim.ResetTrigger(Animations.Idle);
			anim.ResetTrigger(Animations.Walk);
			anim.ResetTrigger(Animations.Eat);
			anim.ResetTrigger(Animations.Run);
		}
	}
}
