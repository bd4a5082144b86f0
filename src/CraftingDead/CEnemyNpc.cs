/*
 * Drives a hostile NPC that wanders on random decisions, spots the player by distance, view cone
 * and paired raycasts, then follows, melee-attacks or shoots, and breaks blocks in its way.
 * UpdateBehavior dispatches on movingState to NormalBehaviour, FollowingBehaviour or
 * AttackingBehaviour. These switch state through SetAttackingTarget, StartFollowPlayer and
 * StopAttacking, while hits and arrows are dealt when OnAttackAnimation or Shoot runs.
 * FindOtherWay runs a small state machine to steer around obstacles, and stuckTimer, advanced by
 * CheckForStuck, escalates to breaking blocks. Day or night changes speed, animation speed,
 * visibility distance and the odds of random decisions.
 */
using System;
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
	public partial class CEnemyNpc : CNpcBase
	{
		protected const float ATTACK_FOLLOW_UPDATE_TIMER = 0.2f;
		/// <summary>
		/// Counted in CheckForStuck calls, not seconds: nine checks in a row without leaving
		/// MAX_STUCK_DISTANCE of oldPosition mark the NPC as stuck.
		/// </summary>
		protected static float MAX_STUCK_TIME = 9;
		protected static float MAX_STUCK_DISTANCE = 3;
		//The minimum vertical distance in order to be able to attack surface block
		protected const float MIN_VERTICAL_DISTANCE = 0.25f;

		[SerializeField, Tooltip("Rychlost v noci")]
		protected float nightSpeedRate;

		[SerializeField, Tooltip("Ako daleko bude vidiet (cez den)")]
		protected float visibilityRange;

		[SerializeField, Tooltip("Ako daleko bude vidiet (v noci)")]
		protected float visibilityIncreaseAtNight;

		/// <summary>
		/// Entered as the full cone; Awake halves it so it can be compared with Vector3.Angle
		/// measured from forward, e.g. 120 becomes 60 to each side.
		/// </summary>
		[SerializeField, Tooltip("Ake velke je zorne pole NPC cez den (v noci je to 360°)")]
		protected float visibilityAngle;

		[SerializeField, Tooltip("Pocet sekund medzi animaciami utoku")]
		protected float damagePause;

		[SerializeField, Tooltip("Kolko pockat po spusteni animacie poskodenia")]
		protected float damageDelay;

		[SerializeField, Tooltip("Ako vysoko robi damage")]
		protected float damageHeight;

		[SerializeField, Tooltip("Po kolkych dnoch sa zacne generovat")]
		protected int minDayCount;

		[SerializeField]
		protected DamageInfo damageInfo;

		/// <summary>
		/// Awake adds raycastPivot.z to this reach once, extending it by the pivot's forward
		/// offset.
		/// </summary>
		[SerializeField, Tooltip("Ako daleko robi damage")]
		protected float damageRange;

		[SerializeField, Tooltip("Relativna pozicia originu raycastov")]
		protected Vector3 playerRayOffset;

		/// <summary>
		/// Gates whether NormalBehaviour and AttackingBehaviour may target the player; OnEnable and
		/// any damage from the player set it back to true.
		/// </summary>
		public bool canAttackAtPlayer = true;

		protected CDayController dayController;
		protected CPlayerManager playerManager;
		protected Transform playerTransform;

		protected Vector3? followingTarget;
		protected Vector3? oldPosition;
		protected IDamageable attackingTarget;
		protected float stuckTimer;
		protected bool isDamagingBlock;
		/// <summary>
		/// 0 means no detour; 1..5 and -1..-5 are turning steps to one side, and ±10/±11 mark a
		/// detour that FollowingBehaviour found clear. lastPathfindingState keeps the previous
		/// value so a restarted detour reuses its side.
		/// </summary>
		protected int pathfindingState;
		protected int lastPathfindingState;

		#region Properties

		public override float speed {
			get {
				// At night base speed is scaled by nightSpeedRate, e.g. base 2 and rate 1.5 give
				// 3.
				return dayController.isDay ? base.speed : base.speed*nightSpeedRate;
			}
		}

		public override float animSpeed {
			get {
				return dayController.isDay ? base.animSpeed : base.animSpeed*nightSpeedRate;
			}
		}

		protected float visibilityDistance {
			get { return GetVisibilityDistance(dayController.isDay, dayController.dayCount); }
		}

		#endregion

		#region RayCasting

		protected Boolean HaveDirectRayToPlayer(float maxAngle, float maxDistance)
		{
			RaycastHit notUsed;
			return HaveDirectRayToPlayer(maxAngle, maxDistance, out notUsed);
		}

		/// <summary>
		/// obstacle is built from the hit only when a ray reached the player; on false it is
		/// DamagedObjectInfo.none.
		/// </summary>
		protected Boolean HaveDirectRayToPlayer(float maxAngle, float maxDistance, out DamagedObjectInfo obstacle)
		{
			RaycastHit hit;
			if (HaveDirectRayToPlayer(maxAngle, maxDistance, out hit))
			{
				obstacle = CUtility.GetDamagedObjectInfo(ref hit, CSingleton<CInGameController>.Instance.world);
				return true;
			}
			obstacle = DamagedObjectInfo.none;
			return false;
		}

		/// <summary>
		/// Casts two parallel rays 0.05 units right and left of centerPosition plus
		/// playerRayOffset, returning true as soon as either hits the player, so an obstacle
		/// covering one ray does not hide him. On false, hit holds the right ray's result unless
		/// only the left ray struck something, or CUtility.emptyHit when the height or angle test
		/// skipped the casts.
		/// </summary>
		protected Boolean HaveDirectRayToPlayer(float maxAngle, float maxDistance, out RaycastHit hit)
		{
			var playerDirection = GetPlayerDirection(false);
			var centreRayOrigin = centerPosition + playerRayOffset;
			var rightRayOffset = transform.right * 0.05f;

			var toPlayerBottom = playerManager.bottomPosition - transform.position;
			// Non-skeletons skip the rays when the player's feet are more than 1.5 below the NPC
			// pivot or higher than size.y above it; skeletons skip this height test.
			if (npcType != ENpcType.Skeleton && (toPlayerBottom.y < -1.5f || toPlayerBottom.y > size.y))
				hit = CUtility.emptyHit;
			else if ((Vector3.Cross(transform.forward, toPlayerBottom.normalized)).y*Mathf.Rad2Deg < maxAngle)
			{
				// The angle gate compares the y component of the cross product of forward and the
				// direction to the player, scaled by Rad2Deg, against maxAngle.
				var isHitting = Physics.Raycast(centreRayOrigin + rightRayOffset, playerDirection, out hit,
					maxDistance, LayerMasks.Collidable, QueryTriggerInteraction.Ignore);
				if (isHitting && hit.IsPlayer())
					return true;

				RaycastHit leftHit;
				var isLeftHitting = Physics.Raycast(centreRayOrigin - rightRayOffset, playerDirection, out leftHit,
					maxDistance, LayerMasks.Collidable, QueryTriggerInteraction.Ignore);
				if (isLeftHitting && leftHit.IsPlayer())
				{
					hit = leftHit;
					return true;
				}

				if (!isHitting && isLeftHitting)
					hit = leftHit;
			}
			else
				hit = CUtility.emptyHit;
			return false;
		}

		/// <summary>
		/// Probes two 1.25-unit rays angled forward-right and forward-left; the result names the
		/// open side: right blocked gives Left, left blocked gives Right, both blocked gives Front,
		/// neither gives Left|Right.
		/// </summary>
		protected ECompositeDirection IsSpaceRightOrLeft()
		{
			var forwardVector = transform.forward * .7f;
			var rightVector = transform.right;

			var rayOrigin = centerPosition;
			var hasRightRay = body.Raycast(rayOrigin, forwardVector + rightVector, 1.25f, LayerMasks.Collidable);
			var hasLeftRay = body.Raycast(rayOrigin, forwardVector - rightVector, 1.25f, LayerMasks.Collidable);

			if (hasRightRay && hasLeftRay)
				return ECompositeDirection.Front;
			if (hasRightRay)
				return ECompositeDirection.Left;
			if (hasLeftRay)
				return ECompositeDirection.Right;
			return ECompositeDirection.Left | ECompositeDirection.Right;
		}

		#endregion

		protected bool isPathFindingActive {
			get { return pathfindingState != 0; }
		}

		protected void Awake()
		{
			base.Awake();
			dayController = gameController.dayController;
			playerManager = gameController.playerManager;
			playerTransform = playerManager.transform;
			// These fields are changed in place, which relies on Awake running once per instance;
			// a second run would extend the range and halve the angle again.
			damageRange += raycastPivot.z;
			damageInfo.source = new DamageSource(transform, this);
			visibilityAngle /= 2;
		}

		protected void OnEnable()
		{
			base.OnEnable();
			pathfindingState = 0;
			lastPathfindingState = 0;
			followingTarget = null;
			oldPosition = null;
			stuckTimer = 0;
			canAttackAtPlayer = true;
		}

		/// <summary>
		/// Ranged counterpart of OnAttackAnimation: fires while a block is the target or while a
		/// ray still reaches the player within damageRange, otherwise goes back to following.
		/// </summary>
		protected void Shoot()
		{
			if (attackingTarget == null || attackingTarget.dead)
				StopAttacking();
			else if (isDamagingBlock)
				ShootArrow();
			else
			{
				if (HaveDirectRayToPlayer(60, damageRange))
					ShootArrow();
				else
					OnPlayerGotAwayForShoot();
			}
		}

		private void ShootArrow()
		{
			// Spawns one unit in front of the pivot, raised by damageHeight; the aim at the
			// player's pivot is jittered by random yaw and pitch drawn from CConfigNPC ranges.
			Vector3 pos = transform.position + transform.forward;
			pos.y += damageHeight;
			var q = Quaternion.LookRotation(playerTransform.position - pos);
			q *= Quaternion.Euler(CVector3.up*UnityEngine.Random.Range(CConfigNPC.MIN_HORIZONTAL_SHOOTING_OFFSET, CConfigNPC.MAX_HORIZONTAL_SHOOTING_OFFSET));
			q *= Quaternion.Euler(CVector3.left*UnityEngine.Random.Range(CConfigNPC.MIN_VERTICAL_SHOOTING_OFFSET, CConfigNPC.MAX_VERTICAL_SHOOTING_OFFSET));

			CSingleton<CInGameController>.Instance.handItemController.ShootArrow(transform, pos, q, default(Vector2));
			audioHandle.PlaySound(EWeaponType.BowWithoutArrow);
		}

		// Tato metoda je volana v animacii Old_Male_Attack a potom znova v Old_Male_Idle
		protected virtual void OnAttackAnimation()
		{
			if (attackingTarget == null || attackingTarget.dead)
				StopAttacking();
			else if (isDamagingBlock)
			{
				if (attackingTarget.GetDamage(damageInfo))
					StopAttacking();
			}
			else
			{
				DamagedObjectInfo obstacle;
				// The player takes the hit only while the two-ray test still reaches him within
				// damageRange; otherwise OnPlayerGotAwayForAttack picks between chasing and
				// attacking the obstacle.
				if (HaveDirectRayToPlayer(60, damageRange, out obstacle))
				{
					if (attackingTarget.GetDamage(damageInfo))
						StopAttacking();
				}
				else
					OnPlayerGotAwayForAttack(obstacle);
			}
		}

		/// <summary>
		/// With pChangeBehaviour, a finished block attack resumes the chase and a finished player
		/// attack falls back to a forced random decision. isDamagingBlock is left as is until the
		/// next SetAttackingTarget.
		/// </summary>
		public void StopAttacking(bool pChangeBehaviour = true)
		{
			ResetStuckState();
			attackingTarget = null;
			aiUpdateTimer = AI_UPDATE_TIMER;
			if (pChangeBehaviour)
			{
				if (isDamagingBlock)
					StartFollowPlayer();
				else
					MakeRandomDecision(true);
			}
		}

		private void ResetStuckState()
		{
			oldPosition = transform.position;
			stuckTimer = 0;
		}

		protected void OnPlayerGotAwayForAttack(DamagedObjectInfo obstacle)
		{
			ResetStuckState();
			// Only non-skeletons turn on a chunk-tagged obstacle; otherwise the target is cleared
			// without a new decision and the chase resumes.
			if (npcType != ENpcType.Skeleton && obstacle && obstacle.gameObject.CompareTag("Chunk"))
				SetAttackingTarget(obstacle.damageable, true);
			else
			{
				StopAttacking(false);
				StartFollowPlayer();
			}
		}

		protected void OnPlayerGotAwayForShoot()
		{
			ResetStuckState();
			attackingTarget = null;
			StartFollowPlayer();
		}

		public void StopFollowingPlayer()
		{
			StopPathfinding(true);
			ResetStuckState();
			aiUpdateTimer = AI_UPDATE_TIMER;
			MakeRandomDecision(true);
		}

		#region Moving Forward

		/// <summary>
		/// A player target sets the quick ATTACK_FOLLOW_UPDATE_TIMER tick and fully ends any
		/// detour; a block target keeps the pathfinding state so the detour can continue
		/// afterwards.
		/// </summary>
		protected void SetAttackingTarget(IDamageable pDamageableObject, Boolean pIsBlock)
		{
			SetMovingState(EMovingState.Attacking);
			isDamagingBlock = pIsBlock;
			if (pIsBlock == false)
			{
				aiUpdateTimer = ATTACK_FOLLOW_UPDATE_TIMER;
				StopPathfinding(true);
			}
			attackingTarget = pDamageableObject;
		}

		public void StartFollowPlayer()
		{
			// Facing the player is skipped during a detour, where it would undo the turns
			// FindOtherWay applied.
			if (!isPathFindingActive)
				LookAtPlayer();
			aiUpdateTimer = ATTACK_FOLLOW_UPDATE_TIMER;
			MoveForward(EMovingState.Following, true);
		}

		protected void MoveForward(EMovingState state, Boolean pCanDamageObstacle) {
			SetMovingState(state);
		}

		/// <returns>True when NPC died else false.</returns>
		public override bool GetDamage(DamageInfo pDamageInfo, Boolean pInstantKill = false)
		{
			base.GetDamage(pDamageInfo, pInstantKill);
			if (damageHandler.Dead)
			{
				OnNpcDied(pDamageInfo);
				return true;
			}

			// teraz sa vzdalime od objektu, ktory nas poskodil
			if (pDamageInfo.source)
			{
				// smer backnutia je opacny od smeru, z ktoreho sme poskodeny, a zhodny s uhlom otocenia postavy
				Vector3 direction = (transform.position - pDamageInfo.source.attacker.position).normalized;
				// Knockback points away from the attacker, scaled by force, with a fixed 0.2 lift;
				// e.g. an attacker one unit toward -x at the same height with force 3 gives
				// velocity (3, 0.2, 0).
				direction.x *= pDamageInfo.force;
				direction.y = 0.2f;
				direction.z *= pDamageInfo.force;

				externalForce = true;
				SetMovingState(EMovingState.Standing);
				velocity = direction;

				if (pDamageInfo.source.damageable is CPlayerManager)
				{
					canAttackAtPlayer = true;
					// po dostani sa rozbehne za hracom
					StartFollowPlayer();
				}
			}
			else
			{
				externalForce = true;
				SetMovingState(EMovingState.Standing);
				velocity = -transform.forward*0.1f;
			}

			return false;
		}

		#endregion

		#region Behaviour

		/// <summary>
		/// A living player within visibilityDistance is attacked when a ray reaches him within
		/// damageRange, otherwise followed if he caused the last damage, it is night, or he is
		/// inside the half-angle cone. Without a target, a blocked front starts a detour and
		/// returns early. The stuck check and random decision below also run after a target was
		/// chosen.
		/// </summary>
		protected virtual void NormalBehaviour() {
			Vector3 direction = GetPlayerDirection(true);
			// ak zije a je dost blizko na to, aby viedla ho, tak sa rozbehne
			if (canAttackAtPlayer && playerManager.alive && direction.magnitude < visibilityDistance)
			{
				if (HaveDirectRayToPlayer(60, damageRange))
					SetAttackingTarget(playerManager, false);
				else if (lastDamageWasFromPlayer || dayController.isNight || Vector3.Angle(direction, transform.forward) < visibilityAngle)
					StartFollowPlayer();
			}
			else if (!HaveSpace(2, size.y))
			{
				FindOtherWay(ECompositeDirection.None);
				return;
			}
			// Once stuck, a 0.5 forward sweep hitting a block turns the NPC toward 2p - h, the hit
			// point mirrored through the pivot: pivot (0,0,0) and hit (0.5,0,0) give (-0.5,0,0),
			// directly away.
			if (stuckTimer >= MAX_STUCK_TIME)
			{
				RaycastHit hit;
				if (body.SweepTest(transform.forward, out hit, 0.5f, QueryTriggerInteraction.Ignore) && hit.IsBlock())
					SetLookingDirection(2*transform.position - hit.point);
			}
			else MakeRandomDecision();
		}

		/// <summary>
		/// While hitting a block it switches to the player once a 180 ray test reaches him, or
		/// resumes following when there is room ahead or to a side; against the player it only
		/// keeps facing him, since hits land in OnAttackAnimation.
		/// </summary>
		protected virtual void AttackingBehaviour() {
			ResetStuckState();
			if (isDamagingBlock) {
				Vector3 direction = GetPlayerDirection(true);
				// ak zije a je dost blizko (jeho 180°), tak sa rozbehne
				if (canAttackAtPlayer && playerManager.alive && direction.magnitude < visibilityDistance && HaveDirectRayToPlayer(180, visibilityDistance))
					SetAttackingTarget(playerManager, false);
				else if (HaveSpace(2, size.y) || IsSpaceRightOrLeft() != ECompositeDirection.Front)
					StartFollowPlayer();
			}
			else LookAtPlayer();
		}

		/// <summary>
		/// In damage range a false PlayerIsCloseWhileFollowing, or out of range a true
		/// OnPlayerOutOfDamageWhileFollowing, reaches detour settling: an active detour is marked
		/// ±10, and if the next tick arrives here still at ±10 the detour stops, keeping
		/// lastPathfindingState. If FindOtherWay runs in between, ±10 moves on to ±11 and back to
		/// ±1.
		/// </summary>
		protected virtual void FollowingBehaviour() {
			if (jumping)
				return;
			Vector3 direction = GetPlayerDirection(true);
			float distanceToPlayer = direction.magnitude;
			if (playerManager.dead || distanceToPlayer > visibilityDistance)
				StopFollowingPlayer();
			else if (movingType != EMovingType.Flying && direction.y < -1.5f)
				FindOtherWay(ECompositeDirection.None);
			else if (distanceToPlayer > damageRange ? !OnPlayerOutOfDamageWhileFollowing() : PlayerIsCloseWhileFollowing())
			{
				// ked je hrac mimo moj ray, tak nerobim nic
			}
			else if (pathfindingState == 10 || pathfindingState == -10)
				StopPathfinding(false);
			else if (isPathFindingActive)
				pathfindingState = Math.Sign(pathfindingState)*10;
		}

		/// <summary>
		/// Counting starts only once ResetStuckState has set oldPosition; OnEnable clears it.
		/// Moving beyond MAX_STUCK_DISTANCE resets both the count and the reference point.
		/// </summary>
		protected void CheckForStuck()
		{
			if (oldPosition != null)
			{
				if (CVector3.Distance3D(transform.position, oldPosition.Value) > MAX_STUCK_DISTANCE)
				{
					oldPosition = transform.position;
					stuckTimer = 0;
				}
				else
					stuckTimer++;
			}
		}

		/// <summary>
		/// True means the chase was handled here, by a block attack or by steering at the player;
		/// false means FindOtherWay took over. When both sides are closed and the NPC is not yet
		/// stuck, breaking a block is still tried before a detour.
		/// </summary>
		protected virtual Boolean OnPlayerOutOfDamageWhileFollowing()
		{
			CheckForStuck();

			if (stuckTimer >= MAX_STUCK_TIME && CheckDestroyingBlock())
				return true;

			if (SomethingInFront(1, size.y))
			{
				switch (IsSpaceRightOrLeft())
				{
					case ECompositeDirection.Front:
						if (stuckTimer < MAX_STUCK_TIME && CheckDestroyingBlock())
							return true;
						FindOtherWay(ECompositeDirection.None);
						return false;
					case ECompositeDirection.Left:
						FindOtherWay(ECompositeDirection.Left);
						return false;
					case ECompositeDirection.Right:
						FindOtherWay(ECompositeDirection.Right);
						return false;
					case ECompositeDirection.Left | ECompositeDirection.Right:
						FindOtherWay(ECompositeDirection.Left | ECompositeDirection.Right);
						return false;
				}
			}
			if (isPathFindingActive)
				return true;// ak sa pohybuje cirkulacne, tak nerobime nic (len nepovolime mu opustit osu¨
			LookAtPlayer();
			RecomputeVelocity();
			return true;
		}

		/// <summary>
		/// Casts size.y + 1 rays from height size.y down to 0. A non-skeleton attacks the first hit
		/// that is not another enemy NPC and returns true; otherwise hits are counted and compared
		/// with size.y, e.g. with size.y 2 it returns false only when exactly two of the three rays
		/// hit.
		/// </summary>
		private bool CheckDestroyingBlock()
		{
			int solidRays = 0;
			for (int i = size.y; i >= 0; i--)
			{
				RaycastHit hit = FindRaycastHit(i);
				if (hit.transform.IsNotNull())
				{
					if (npcType != ENpcType.Skeleton) {
						var obstacle = CUtility.GetDamagedObjectInfo(ref hit, gameController.world);
						if (!(obstacle.damageable is CEnemyNpc))
						{
							SetAttackingTarget(obstacle.damageable, true);
							return true;
						}
					}
					solidRays++;
				}
			}
			return solidRays != size.y;
		}

		/// <summary>
		/// True when the player became the target or CanGoForward(0, 1.5) allows going on; false
		/// after reacting to a blocked front.
		/// </summary>
		protected bool PlayerIsCloseWhileFollowing()
		{
			if (HaveDirectRayToPlayer(60, damageRange))
			{
				SetAttackingTarget(playerManager, false);
				return true;
			}
			if (CanGoForward(0, 1.5f))
			{
				CheckForStuck();
				return true;
			}
			CheckForStuck();
			switch (IsSpaceRightOrLeft())
			{
				case ECompositeDirection.Front:
					// A non-skeleton hits the blocking object unless it is another enemy NPC,
					// which it walks around instead; with no collider found nothing happens this
					// tick.
					if (npcType != ENpcType.Skeleton) {
						RaycastHit hit = FindRaycastHit(0, size.y, true);
						if (hit.collider.IsNotNull()) {
							var obstacle = CUtility.GetDamagedObjectInfo(ref hit, gameController.world);
							if (!(obstacle.damageable is CEnemyNpc))
								SetAttackingTarget(obstacle.damageable, true);
							else
								FindOtherWay();
						}
					}
					else FindOtherWay();
					break;
				case ECompositeDirection.Left:
					FindOtherWay(ECompositeDirection.Left);
					break;
				case ECompositeDirection.Right:
					FindOtherWay(ECompositeDirection.Right);
					break;
				case ECompositeDirection.Left | ECompositeDirection.Right:
					FindOtherWay(ECompositeDirection.Left | ECompositeDirection.Right);
					break;
			}
			return false;
		}

		/// <summary>
		/// A fresh detour picks its side from lastPathfindingState, a suggested side, or the first
		/// of ±45 that CanGoForward allows, with a coin flip as fallback. Positive steps 1..4 each
		/// call SetRotation(-45) and 5 stops; negatives mirror this, so a detour started at 1 turns
		/// on this call and three more, and the fifth call ends it.
		/// </summary>
		protected void FindOtherWay(ECompositeDirection pSuggestedDirection = ECompositeDirection.None)
		{
			// ak zatial nerobil nic (alebo stat alebo animaciu), tak si vyberie v ktorom smere pojde
			if (isPathFindingActive)
				lastPathfindingState = pathfindingState;
			else
			{
				// ked bol v nejakom stave, tak uz vie, ktorym smerom chodil, takze ho nebaci
				if (lastPathfindingState != 0) {
					switch (pSuggestedDirection)
					{
					case ECompositeDirection.Left:
						pathfindingState = 1;
						break;
					case ECompositeDirection.Right:
						pathfindingState = -1;
						break;
					case ECompositeDirection.Left | ECompositeDirection.Right:
						pathfindingState = UnityEngine.Random.value < 0.5f ? -1 : 1;
						break;
					default:
						pathfindingState = Math.Sign(lastPathfindingState);
						break;
					}
				}
				else {
					switch (pSuggestedDirection)
					{
					case ECompositeDirection.Left:
						if (CanGoForward(45, size.z))
							pathfindingState = 1;
						else
							pathfindingState = UnityEngine.Random.value < 0.5f ? -1 : 1;
						break;
					case ECompositeDirection.Right:
						if (CanGoForward(-45, size.z))
							pathfindingState = -1;
						else
							pathfindingState = UnityEngine.Random.value < 0.5f ? -1 : 1;
						break;
					default:
						if (CanGoForward(45, size.z))
							pathfindingState = 1;
						else if (CanGoForward(-45, size.z))
							pathfindingState = -1;
						else
							pathfindingState = UnityEngine.Random.value < 0.5f ? -1 : 1;
						break;
					}
				}
				// uchovame si posledny smer, v ktorom sledoval hraca
				followingTarget = playerTransform.position;

				velocity = CVector3.zero;
			}

			switch (pathfindingState)
			{
			case 1:
			case 2:
			case 3:
			case 4:
				SetRotation(-45);
				pathfindingState++;
				break;
			case 5:
				StopPathfinding(true);
				break;
			// States 10 and 11 come from FollowingBehaviour: 10 recomputes velocity, 11 turns 45
			// the other way and restarts at step 1.
			case 10:
				RecomputeVelocity();
				pathfindingState++;
				break;
			case 11:
				SetRotation(45);
				pathfindingState = 1;
				break;
			case -4:
			case -3:
			case -2:
			case -1:
				SetRotation(45);
				pathfindingState--;
				break;
			case -5:
				StopPathfinding(true);
				break;
			case -10:
				RecomputeVelocity();
				pathfindingState--;
				break;
			case -11:
				SetRotation(-45);
				pathfindingState = -1;
				break;
			}
		}

		protected void StopPathfinding(Boolean pResetLastState)
		{
			pathfindingState = 0;
			if (pResetLastState)
				lastPathfindingState = 0;
			RecomputeVelocity();
		}

		#endregion

		protected override void UpdateBehavior()
		{
			switch (movingState)
			{
				case EMovingState.Attacking:
					AttackingBehaviour();
					break;
				case EMovingState.Following:
					FollowingBehaviour();
					break;

				case EMovingState.Standing:
				case EMovingState.Walking:
				case EMovingState.Running:
				case EMovingState.Eating:
					NormalBehaviour();
					break;

				case EMovingState.None:
				case EMovingState.Dead:
					break;
			}
		}

		/// <summary>
		/// With IsColliderInFront false, an active detour is advanced instead of picking a random
		/// heading; otherwise a low hit within 0.4 with room above triggers a jump.
		/// </summary>
		protected override void ProcessMovingForward()
		{
			jumping = false;
			CastHeightRays();
			if (!IsColliderInFront()) //ak je pred nami pokracujeme rovno
			{
				// tu je TOLERANCIA 10 frontObstacleCounter, lebo ak tam ostane aspon 1, tak by nerobil nic
				// a staval by ako kokot na mieste
				if (frontObjectCounter >= 10)
					SetIdle();
				else if (isPathFindingActive)
					FindOtherWay();
				else SetRandomLookingDirection();
				return;
			}
			if (HitCollider(0, 0.4f) && HaveSpace(1, 0.4f, size.y))
				jumping = true;
		}

		#region Random Decision

		protected override void MakeRandomDecision(bool pForced = false)
		{
			if (dayController.isNight)
				MakeRandomDecisionAtNight(pForced);
			else
				MakeRandomDecisionInDay(pForced);
		}

		/// <summary>
		/// Forced draws stay below 0.002, so a decision always fires: a standing NPC ends up
		/// walking in a random direction, a walking one stops or turns. Unforced, each branch is
		/// about a 0.1% chance per call.
		/// </summary>
		protected virtual void MakeRandomDecisionInDay(Boolean pForced)
		{
			float chance = pForced ? UnityEngine.Random.Range(0f, 0.002f) : UnityEngine.Random.value;
			switch (movingState)
			{
				case EMovingState.None:
				case EMovingState.Dead:
					break;

				case EMovingState.Standing:
					if (chance < 0.001f)
						SetRandomLookingDirection();
					if (chance < 0.002f)
					{
						SetRandomLookingDirection();
						MoveForward(EMovingState.Walking, false);
					}
					break;

				case EMovingState.Walking:
					if (chance < 0.001f)
						SetIdle();
					else if (chance < 0.002f)
						SetRandomLookingDirection();
					break;

				default:
					if (chance < 0.001f)
					{
						SetRandomLookingDirection();
						SetIdle();
					}
					if (chance < 0.002f)
					{
						SetRandomLookingDirection();
						MoveForward(EMovingState.Walking, false);
					}
					break;
			}
		}

		/// <summary>
		/// Same shape as the day version with five times the odds; standing or walking NPCs may
		/// also turn toward the player.
		/// </summary>
		protected virtual void MakeRandomDecisionAtNight(Boolean pForced)
		{
			float chance = pForced ? UnityEngine.Random.Range(0f, 0.01f) : UnityEngine.Random.value;
			switch (movingState)
			{
				case EMovingState.None:
				case EMovingState.Dead:
					break;

				case EMovingState.Standing:
					if (chance < 0.005f)
					{
						SetRandomLookingDirection();
						MoveForward(EMovingState.Walking, false);
					}
					else if (chance < 0.01f)
					{
						LookAtPlayer();
						MoveForward(EMovingState.Walking, false);
					}
					break;

				case EMovingState.Walking:
					if (chance < 0.0025f)
						SetIdle();
					else if (chance < 0.005f)
						SetRandomLookingDirection();
					else if (chance < 0.01f)
						LookAtPlayer();
					break;

				default:
					if (chance < 0.005f)
					{
						SetRandomLookingDirection();
						SetIdle();
					}
					if (chance < 0.01f)
					{
						SetRandomLookingDirection();
						MoveForward(EMovingState.Walking, false);
					}
					break;
			}
		}

		#endregion

		protected Vector3 GetPlayerDirection(bool pNpcFront)
		{
			return playerManager.bottomPosition - (pNpcFront ? frontBottomPosition : transform.position);
		}

		public void LookAtPlayer(bool pReverse = false)
		{
			// Reverse mirrors the player's x and z through the NPC, keeping the player's y: NPC
			// (0,0,0) and player (3,1,4) give (-3,1,-4), facing directly away.
			if (pReverse)
			{
				Vector3 pos = playerTransform.position;
				pos.x = 2 * transform.position.x - pos.x;
				pos.z = 2 * transform.position.z - pos.z;
				SetLookingDirection(pos);
			}
			else SetLookingDirection(playerTransform.position);
		}

		#region OnDayStart/OnNightStart

		public override void OnDayStart()
		{
			// anim.speed is refreshed because animSpeed depends on isDay.
			if (movingState == EMovingState.Standing || movingState == EMovingState.Walking || movingState == EMovingState.Running)
				LookAtPlayer(true);
			anim.speed = animSpeed;
		}

		public override void OnNightStart()
		{
			anim.speed = animSpeed;
			LookAtPlayer();
			if (UnityEngine.Random.value < 0.5f)
				MoveForward(EMovingState.Walking, false);
		}

		#endregion

		/// <summary>
		/// At night the range grows by visibilityIncreaseAtNight times a factor cycling every five
		/// days: days 1 and 6 use entry 0, day 7 entry 1. pDayCount must be at least 1, since C# %
		/// keeps the sign and 0 would give index -1.
		/// </summary>
		public float GetVisibilityDistance(Boolean pIsDay, Int32 pDayCount) {
			return pIsDay ? visibilityRange :
				visibilityRange + visibilityIncreaseAtNight*CConfigNPC.increaseEnemyVisibilityRangeAtNightPerDay[(pDayCount - 1)%5];
		}

		/// <summary>
		/// Animator triggers stay set until consumed, so all four are cleared to keep a stale one
		/// from firing later.
		/// </summary>
		protected override void ResetAnimations()
		{
			anim.ResetTrigger(Animations.Idle);
			anim.ResetTrigger(Animations.Walk);
			anim.ResetTrigger(Animations.Attack);
			anim.ResetTrigger(Animations.Run);
		}
	}
}
