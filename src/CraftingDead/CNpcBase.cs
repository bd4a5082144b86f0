/*
 * Shared base for world creatures: it moves a rigidbody by hand, casts forward ray grids for
 * subclasses to query, and handles damage, death, rewards and saving. Spawn must run before
 * Update, because it creates the damage handler that Update and GetDamage read without a null
 * check. Update limits subclass behaviour to a fixed interval and calls the movement hook every
 * frame, while FixedUpdate applies velocity, pending jumps and knockback decay. SetMovingState
 * picks the animation and resets or recomputes velocity. CastHeightRays fills raycastHits, which
 * HaveSpace, SomethingInFront, FindRaycastHit and HitCollider then read.
 */
using UnityEngine;
using System.Collections.Generic;
using SolvoTix;

namespace CraftingDead
{
    public abstract class CNpcBase : CMonoBehaviour, IDamageable
    {
        /// <summary>
        /// Seconds between UpdateBehavior calls by default; CastHeightRays and CastRays also reuse
        /// this value as the 0.25 side offset of the two rays used for one-wide NPCs.
        /// </summary>
        protected const float AI_UPDATE_TIMER = 0.25f;
        /// <summary>
        /// Length of every probe ray in CastHeightRays and CastRays.
        /// </summary>
        private const float RAY_LENGTH = 1.0f;
        /// <summary>
        /// Seconds the mesh takes to fade out in DeathAnimation before Remove is scheduled.
        /// </summary>
        private const float DEATH_FADE_TIME = 3.0f;
        protected const int FRONT_OBJECT_COUNTER_MAX = 10;

        #region Unity Editor
        #pragma warning disable 0649

        [SerializeField, Tooltip("Maximalny zivot")]                    protected short maxHealth;
        [SerializeField, Tooltip("Brnenie")]                            protected short armor;

        [SerializeField, Tooltip("O kolik se NPC pohne ve svete pri chuzi")] protected float walkMovement;
        [SerializeField, Tooltip("O kolik se NPC pohne ve svete pri behani")] protected float runMovement;
        [SerializeField, Tooltip("Zakladna rychlost vsech animaci krome behu")]       protected float baseSpeedAnim;
        [SerializeField, Tooltip("Rychlost animace behu")]                    protected float runningSpeedAnim;
        [SerializeField, Tooltip("Rychlost skoku")]                           protected float jumpSpeed;
            
        [SerializeField, Tooltip("Typ npc")]                                                  protected ENpcType npcType;
        [SerializeField, Tooltip("Typ pohybu")]                                               protected EMovingType movingType;

        /// <summary>
        /// Range in seconds from which OnEnable draws the idle sound interval; a max of 0 turns
        /// idle sounds off.
        /// </summary>
        [SolvoTix.MinMaxRange(0, 120), SerializeField] private RangedFloat soundTimer;

        /// <summary>
        /// Drop table rolled by GetRewards; each entry has its own probability.
        /// </summary>
        [SerializeField]                                                                      protected SReward[] rewards;
                
        /// <summary>
        /// Offset of the front rays: z is the distance ahead along the facing, and y is the height
        /// above the pivot used by frontRayPosition.
        /// </summary>
        [SerializeField, Tooltip("Pivot raycastov")] public Vector3 raycastPivot;
        /// <summary>
        /// Footprint: size.x selects the ray layout (1 to 3) and size.y is the highest ray row
        /// index.
        /// </summary>
        [SerializeField]                             public CPosition3 size;
        [SerializeField, Tooltip("Povinne. Reference na mesh renderer NPC")]
        protected Renderer         meshRenderer;
        [SerializeField, Tooltip("Povinne. Reference na collider NPC, ktery koliduje se vsim")]
        public    BoxCollider      mainCollider;
                
#pragma warning restore 0649
        #endregion

        protected Rigidbody         body;
        protected Animator          anim;
        protected CInGameController gameController;
        /// <summary>
        /// jumping is a one-shot request that the next FixedUpdate consumes; externalForce marks
        /// knockback, during which Update skips AI and FixedUpdate decays velocity.
        /// </summary>
        protected bool              jumping, externalForce;
        /// <summary>
        /// Number of IsColliderInFront checks in a row that found no ground; any hit resets it to
        /// 0.
        /// </summary>
        protected int               frontObjectCounter;
        /// <summary>
        /// Damage of 1 dealt back to a spike block each time the NPC is hurt by it.
        /// </summary>
        private DamageInfo          spikesDamageInfo = new DamageInfo(1, EWeaponType.Hand, default);
        protected Vector3           jumpVec, halfHeightVec;
        /// <summary>
        /// Forward ray hits from CastHeightRays, indexed [column, height]; a ray that missed leaves
        /// a hit with a null collider.
        /// </summary>
        protected RaycastHit[,]     raycastHits;

        /// <summary>
        /// Created on the first AddArrow; arrows stuck in the NPC are hidden on death or removal.
        /// </summary>
        private List<Transform>     arrows;
        private CSerializedNPC      serializedNpc;
        /// <summary>
        /// Per-step displacement for walking and running, fixed once in Awake as movement times
        /// animation speed.
        /// </summary>
        private float               finalWalkSpeed, finalRunSpeed;
        /// <summary>
        /// Seconds accumulated since the last UpdateBehavior call.
        /// </summary>
        private float               aiTimer;
        /// <summary>
        /// Interval that subclasses may change; Update compares aiTimer against it.
        /// </summary>
        protected float             aiUpdateTimer = AI_UPDATE_TIMER;
        /// <summary>
        /// False outside Survival and Creative modes, and for one second after a spike hit.
        /// </summary>
        private bool                canGetDamage = true;
        protected CAudioHandle      audioHandle;

        /// <summary>
        /// World offset added to the rigidbody position every FixedUpdate, scaled by the animator
        /// speed.
        /// </summary>
        public Vector3            velocity       { get; protected set; }

        /// <summary>
        /// Point ahead of the NPC at pivot height: the horizontal facing is scaled by
        /// raycastPivot.z and the height is replaced by raycastPivot.y. With forward (0,0,1) and
        /// pivot (0,0.5,0.6) it returns position + (0,0.5,0.6).
        /// </summary>
        protected Vector3 frontRayPosition
        {
            get
            {
                Vector3 forward = transform.forward;
                forward.x *= raycastPivot.z;
                forward.y = raycastPivot.y;
                forward.z *= raycastPivot.z;
                return transform.position + forward;
            }
        }
        /// <summary>
        /// Same point ahead, at the NPC's own ground height.
        /// </summary>
        protected Vector3 frontBottomPosition
        {
            get
            {
                Vector3 forward = transform.forward;
                forward.x *= raycastPivot.z;
                forward.y = 0;
                forward.z *= raycastPivot.z;
                return transform.position + forward;
            }
        }
        /// <summary>
        /// Same point ahead at half the collider height; CSpider measures wall hits against it.
        /// </summary>
        protected Vector3 frontMidPosition
        {
            get
            {
                Vector3 forward = transform.forward;
                forward.x *= raycastPivot.z;
                forward.y = mainCollider.size.y / 2.0f;
                forward.z *= raycastPivot.z;
                return transform.position + forward;
            }
        }
        public Vector3 centerPosition => transform.position + halfHeightVec;

        public EMovingState       movingState    { get; protected set; }
        public EMovingType        typeOfMove     => movingType;
        public ENpcType           typeOfNpc      => npcType;

        /// <summary>
        /// False once Remove sets the state to None, even while the object is still active.
        /// </summary>
        public bool               isActive       => gameObject.activeSelf && movingState != EMovingState.None;
        protected bool            isInMove       => movingState == EMovingState.Walking || movingState == EMovingState.Running || movingState == EMovingState.Following;
        protected bool            isFollowingOrAttacking => movingState == EMovingState.Following || movingState == EMovingState.Attacking;

        /// <summary>
        /// Running and Following use the run speed; every other state, Standing included, reports
        /// the walk speed.
        /// </summary>
        public virtual float      speed     => movingState == EMovingState.Running || movingState == EMovingState.Following ? finalRunSpeed : finalWalkSpeed;
        public virtual float      animSpeed => movingState == EMovingState.Running || movingState == EMovingState.Following ? runningSpeedAnim : baseSpeedAnim;

        public CDamageEnemyHandler damageHandler { get; private set; }
        /// <summary>
        /// Before Spawn there is no damage handler, so the NPC reads as dead and not alive.
        /// </summary>
        public bool dead  => damageHandler == null || damageHandler.Dead;
        public bool alive => damageHandler != null && damageHandler.Alive;

        /// <summary>
        /// True only when the handler recorded a damage source whose damageable is the player
        /// manager.
        /// </summary>
        protected bool              lastDamageWasFromPlayer => damageHandler != null && damageHandler.lastDamageSource && damageHandler.lastDamageSource.damageable is CPlayerManager;

        /// <summary>
        /// Caches components and derived values; the speeds are fixed here, so later changes to
        /// walkMovement or the animation speeds do not reach finalWalkSpeed or finalRunSpeed.
        /// </summary>
        protected void Awake()
        {
            CAssert.AutoCheck(this, EObjectsToCheck.All, EPublicFieldsSettings.All);

            gameController = CSingleton<CInGameController>.Instance;

            // A displacement added in a single FixedUpdate step, not a velocity.
            jumpVec = CVector3.up * jumpSpeed;
            halfHeightVec = new Vector3(0, mainCollider.size.y / 2.0f, 0);

            spikesDamageInfo.source = new DamageSource(transform, this);
            // One extra column and row so indices 0..size.x and 0..size.y are valid; size.x 2 and
            // size.y 1 give a 3 by 2 grid.
            raycastHits = new RaycastHit[size.x + 1, size.y + 1];

            serializedNpc = default;

            body = GetComponent<Rigidbody>();
            anim = GetComponent<Animator>();

            jumping = false;
            externalForce = false;
            frontObjectCounter = 0;

            // Example: walkMovement 0.02 and baseSpeedAnim 1.5 give 0.03 per step, and because
            // FixedUpdate also multiplies by the animator speed (1.5 while walking) the NPC moves
            // 0.045 per physics step.
            finalWalkSpeed = walkMovement * baseSpeedAnim;
            finalRunSpeed = runMovement * runningSpeedAnim;

            audioHandle = new CAudioHandle(gameObject);
        }

        /// <summary>
        /// Undoes what death changed (opacity, tipped rotation, disabled animator, free rotation,
        /// dead layer), so a re-enabled instance starts upright and visible.
        /// </summary>
        protected void OnEnable()
        {
            Color color = meshRenderer.material.color;
            color.a = 1f;
            meshRenderer.material.color = color;

            canGetDamage = gameController.gameMode == CCraftingDead.EGameMode.SurvivalMode || gameController.gameMode == CCraftingDead.EGameMode.CreativeMode;
            transform.rotation = Quaternion.identity;

            anim.enabled = true;
            body.useGravity = true;
            body.freezeRotation = true;

            gameObject.layer = Layer.NPC;

            ReloadAnimations();

            // A standing NPC is made to pick a new action at once, through the forced
            // MakeRandomDecision hook.
            if (movingState == EMovingState.Standing)
                MakeRandomDecision(true);

            if (soundTimer.maxValue > 0)
            {
                // One interval is drawn per enable and passed to Timer for both of its time
                // arguments.
                var soundTime = Random.Range(soundTimer.minValue, soundTimer.maxValue);
                this.Timer(PlayIdleSound, soundTime, soundTime, true);
            }
        }

        public void Spawn(EMovingState pMovingState, Vector3 pVelocity, short pHealth = 0, short pArmor = 0, bool pClimbing = false)
        {
            // Zero health and zero armor together mean a fresh spawn with full maxHealth and the
            // default armor; any other pair, such as values loaded from a save, is used as given.
            if (pHealth == 0 && pArmor == 0)
                damageHandler = new CDamageEnemyHandler(maxHealth, maxHealth, armor, false);
            else
                damageHandler = new CDamageEnemyHandler(pHealth, maxHealth, pArmor, false);

            jumping = false;
            // The state is set before velocity because ReloadAnimations zeroes or recomputes
            // velocity and would overwrite pVelocity; SetData runs last so subclasses can read the
            // restored velocity.
            SetMovingState(pMovingState);
            velocity = pVelocity;

            SetData(pClimbing);
        }

        public virtual void OnDayStart()
        {
        }

        public virtual void OnNightStart()
        {
        }

        /// <summary>
        /// Hook called at the end of Spawn with the saved climbing flag, after velocity is
        /// restored.
        /// </summary>
        protected virtual void SetData(bool pClimbing) {}

        protected virtual void UpdateBehavior() { }

        public void PlayIdleSound()
        {
            audioHandle.PlaySound(npcType);
        }

        /// <summary>
        /// Does nothing while paused, under knockback or dead. Behaviour runs once per
        /// aiUpdateTimer (4 times a second at the default 0.25), while the movement hook runs every
        /// frame in a moving state.
        /// </summary>
        protected void Update()
        {
            if (gameController.paused || externalForce)
                return;

            if (damageHandler.Dead)
                return;

            if (aiTimer < aiUpdateTimer)
                aiTimer += Time.deltaTime;
            else
            {
                aiTimer = 0;
                UpdateBehavior();

                // A sweep with zero direction and a distance of ±0.1 reports colliders that
                // already overlap the body; it only logs a warning and does not move the NPC.
                if (body.SweepTest(CVector3.zero, 0.1f, QueryTriggerInteraction.Ignore) || body.SweepTest(CVector3.zero, -0.1f, QueryTriggerInteraction.Ignore))
                    LogWarning(name + " is probably stuck in collider");
            }

            if (isInMove)
                ProcessMovingForward();                       
        }

        /// <summary>
        /// Position is moved directly instead of through physics forces. Because the step is
        /// multiplied by anim.speed, Pause, which sets that speed to 0, also stops movement.
        /// </summary>
        private void FixedUpdate()
        {
            if (gameController.paused) return;

            body.position += velocity * anim.speed;

            // A jump is applied as one upward displacement and then cleared.
            if (jumping)
            {
                body.position += jumpVec;
                jumping = false;
            }

            if (externalForce)
            {
                // Knockback shrinks by the factor body.drag each step; with drag 0.5 and a
                // magnitude of 1 it falls below 0.01 after seven steps, then it is zeroed, the
                // flag is cleared and a living NPC goes back to Standing.
                if (velocity.magnitude > 0.01f)
                    velocity *= body.drag;
                else
                {
                    velocity = CVector3.zero;
                    externalForce = false;

                    if (alive)
                        SetMovingState(EMovingState.Standing);
                }
            }
        }

        /// <summary>
        /// Bumping another NPC while idle or wandering makes this one re-decide and skips the spike
        /// check; while following or attacking it keeps course and makes a CFriendlyNpc it hit
        /// re-decide instead.
        /// </summary>
        protected void OnCollisionEnter(Collision collision)
        {
            if (collision.transform.CompareTag("NPC"))
            {
                if (!isFollowingOrAttacking)
                {
                    MakeRandomDecision(true);
                    return;
                }
                else
                {
                    CFriendlyNpc npc = collision.gameObject.GetComponent<CFriendlyNpc>();
                    if (npc)
                        npc.MakeRandomDecision(true);
                }
            }

            // The block is looked up at the touched box collider's centre offset by the other
            // object's position.
            if (canGetDamage && collision.collider is BoxCollider collider)
                TryToGetDamage(gameController.world.GetBlock(collider.center + collision.transform.position, true));
        }

        protected virtual void ResetAnimations()
        {
        }

        protected virtual void ProcessMovingForward() { }

        /// <summary>
        /// Fills raycastHits row by row, starting at frontRayPosition and going one unit higher per
        /// row; size.x 1, 2 or 3 casts 2, 3 or 4 parallel rays at fixed side offsets, and other
        /// widths leave the grid unchanged.
        /// </summary>
        protected void CastHeightRays()
        {
            Vector3 forward = transform.forward;
            Vector3 right   = transform.right;
            Vector3 frontRayPos = frontRayPosition;

            for (int height = 0; height <= size.y; height++)
            {
                switch (size.x)
                {
                    case 1:
                        Physics.Raycast(frontRayPos + right * AI_UPDATE_TIMER, forward, out raycastHits[0, height], RAY_LENGTH, LayerMasks.NotPlayer, QueryTriggerInteraction.Ignore);
                        Physics.Raycast(frontRayPos - right * AI_UPDATE_TIMER, forward, out raycastHits[1, height], RAY_LENGTH, LayerMasks.NotPlayer, QueryTriggerInteraction.Ignore);
                        break;
                    case 2:
                        Physics.Raycast(frontRayPos + right * 0.8f            , forward, out raycastHits[0, height], RAY_LENGTH, LayerMasks.NotPlayer, QueryTriggerInteraction.Ignore);
                        Physics.Raycast(frontRayPos                           , forward, out raycastHits[1, height], RAY_LENGTH, LayerMasks.NotPlayer, QueryTriggerInteraction.Ignore);
                        Physics.Raycast(frontRayPos - right * 0.8f            , forward, out raycastHits[2, height], RAY_LENGTH, LayerMasks.NotPlayer, QueryTriggerInteraction.Ignore);
                        break;
                    case 3:
                        Physics.Raycast(frontRayPos + right * 1.35f           , forward, out raycastHits[0, height], RAY_LENGTH, LayerMasks.NotPlayer, QueryTriggerInteraction.Ignore);
                        Physics.Raycast(frontRayPos + right * 0.45f           , forward, out raycastHits[1, height], RAY_LENGTH, LayerMasks.NotPlayer, QueryTriggerInteraction.Ignore);
                        Physics.Raycast(frontRayPos - right * 0.45f           , forward, out raycastHits[2, height], RAY_LENGTH, LayerMasks.NotPlayer, QueryTriggerInteraction.Ignore);
                        Physics.Raycast(frontRayPos - right * 1.35f           , forward, out raycastHits[3, height], RAY_LENGTH, LayerMasks.NotPlayer, QueryTriggerInteraction.Ignore);
                        break;
                }

                // The column count is size.x + 1.
                for (int column = 0; column <= size.x; column++)
                {
                    // Rays can start inside the NPC's own collider, so those hits are cleared to
                    // keep the NPC from blocking itself.
                    if (raycastHits[column, height].rigidbody == body)
                        raycastHits[column, height] = CUtility.emptyHit;
                }

                frontRayPos.y++;
            }
        }

        /// <summary>
        /// Flying NPCs always report ground ahead. Otherwise a ray goes down from the front point
        /// for three times size.y, on the chunk layer only.
        /// </summary>
        protected bool IsColliderInFront()
        {
            if (movingType == EMovingType.Flying)
                return true;

            var colliderInFront = Physics.Raycast(frontRayPosition, CVector3.down, size.y * 3, LayerMasks.Chunk, QueryTriggerInteraction.Ignore);

            if (colliderInFront)
                frontObjectCounter = 0;
            else
                frontObjectCounter++;

            return colliderInFront;
        }

        /// <summary>
        /// Sweeps the whole rigidbody along the facing turned by pAngle degrees; a hit on the
        /// player layer still counts as passable, and any other hit blocks.
        /// </summary>
        protected bool CanGoForward(float pAngle, float pDistance)
        {
            var dir = pAngle == 0 ? transform.forward : CUtility.RotateVector(transform.forward, new Vector3(0, pAngle, 0));

            if (body.SweepTest(dir, out RaycastHit hit, pDistance, QueryTriggerInteraction.Ignore))
            {
                return hit.transform.gameObject.layer == Layer.Player;
            }

            return true;
        }

        /// <summary>
        /// No distance limit: any hit in the rows blocks.
        /// </summary>
        protected bool HaveSpace(int minHeight, int maxHeight)
        {
            return HaveSpace(minHeight, float.PositiveInfinity, maxHeight);
        }

        /// <summary>
        /// Returns false as soon as one row from minHeight to maxHeight has a solid hit within
        /// maxDistance, and NPC hits count. If minHeight is above maxHeight the loop does not run
        /// and the result is true.
        /// </summary>
        protected bool HaveSpace(int minHeight, float maxDistance, int maxHeight)
        {
            for (int height = minHeight; height <= maxHeight; height++)
            {
                if (HitCollider(height, maxDistance, true))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Opposite of HaveSpace without a distance limit; an empty range returns false.
        /// </summary>
        protected bool SomethingInFront(int minHeight, int maxHeight)
        {
            for (int height = minHeight; height <= maxHeight; height++)
            {
                if (HitCollider(height, float.PositiveInfinity, true))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// With pReversed the top row is searched first, so the highest hit wins; otherwise the
        /// lowest hit wins.
        /// </summary>
        protected RaycastHit FindRaycastHit(int minHeight, int maxHeight, bool pReversed) // vrati prvy raycast, ktory hitol collider
        {
            if (pReversed)
            {
                for (int height = maxHeight; height >= minHeight; height--)
                {
                    var raycastHit = FindRaycastHit(height);
                    if (raycastHit.collider.IsNotNull()) return raycastHit;
                }
            }
            else
            {
                for (int height = minHeight; height <= maxHeight; height++)
                {
                    var raycastHit = FindRaycastHit(height);
                    if (raycastHit.collider.IsNotNull()) return raycastHit;
                }
            }

            return CUtility.emptyHit;
        }

        /// <summary>
        /// Within a row the columns are scanned from index 0, the ray furthest to the NPC's right.
        /// Rows above size.y return the empty hit.
        /// </summary>
        protected RaycastHit FindRaycastHit(int pHeight)
        {
            if (pHeight > size.y) return CUtility.emptyHit;

            for (int i = 0; i < raycastHits.GetLength(0); i++)
            {
                var hit = raycastHits[i, pHeight];
                if (hit.collider.IsNotNull())
                    return hit;
            }

            return CUtility.emptyHit;
        }

        /// <summary>
        /// Trigger colliders never count; with pCanBeNpc false, hits on the NPC layer are ignored
        /// too.
        /// </summary>
        protected bool HitCollider(int pHeight, float pMaxDistance = float.PositiveInfinity, bool pCanBeNpc = true)
        {
            if (pHeight > size.y) return false;

            int len = raycastHits.GetLength(0);

            for (int i = 0; i < len; i++)
            {
                var hit = raycastHits[i, pHeight];
                var hitCollider = hit.collider.IsNotNull() && !hit.collider.isTrigger && hit.distance <= pMaxDistance;
                if (hitCollider && !pCanBeNpc)
                    hitCollider &= hit.transform.gameObject.layer != Layer.NPC;

                if (hitCollider)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// ResetAnimations lets subclasses clear other animator parameters before the new trigger.
        /// The animator speed set here also scales movement in FixedUpdate.
        /// </summary>
        protected void Animate(int pAnimation, float pAnimSpeed = 1)
        {
            if (!anim)
                return;

            ResetAnimations();

            anim.SetTrigger(pAnimation);
            anim.speed = pAnimSpeed;
        }

        /// <summary>
        /// An NPC that is already dead takes no further damage and reports true; otherwise the
        /// result tells whether this hit killed it.
        /// </summary>
        public virtual bool GetDamage(DamageInfo pDamageInfo, bool pInstantKill = false)
        {
            if (damageHandler.Dead)
                return true;

            audioHandle.PlaySound(EPlayerSound.NpcKilled);

            damageHandler.Damage(pDamageInfo);

            return damageHandler.Dead;
        }

        /// <summary>
        /// Setting None makes isActive false before the manager is told.
        /// </summary>
        public void Remove()
        {
            movingState = EMovingState.None;
            RemoveArrows();

            gameController.npcManager.OnNpcDied(this);
        }

        public void AddArrow(Transform pArrow)
        {
            if (arrows == null)
                arrows = new List<Transform>();

            arrows.Add(pArrow);
        }

        /// <summary>
        /// Hides every stuck arrow and forgets them; a later AddArrow starts a new list.
        /// </summary>
        public void RemoveArrows()
        {
            if (arrows != null)
            {
                for (var idx = 0; idx < arrows.Count; idx++)
                    arrows[idx].gameObject.SetActive(false);
                arrows.Clear();
            }
        }

        /// <summary>
        /// Switches to Dead, lets the body tip over, moves it to the dead layer and gives rewards
        /// only when the damage source's attacker is tagged Player.
        /// </summary>
        protected virtual void OnNpcDied(DamageInfo pDamageInfo)
        {
            SetMovingState(EMovingState.Dead);
            body.freezeRotation = false;

            gameObject.layer = Layer.NPCDead;
            RemoveArrows();

            DeathAnimation();

            if (pDamageInfo.source && pDamageInfo.source.attacker.CompareTag("Player"))
            {
                // Rolled on each death, so the items given can differ from one death to the next.
                var rewards = GetRewards();

                for (int rewardIdx = 0; rewardIdx < rewards.Count; rewardIdx++)
                {
                    var reward = rewards[rewardIdx];

                    gameController.playerManager.AddItem(reward.type, reward.amount, true);
                }
            }
        }

        /// <summary>
        /// Two-legged NPCs tip 90 degrees about the local left axis over one second, four-legged
        /// ones tip to a random side about forward or back, and flying ones only regain gravity.
        /// The mesh then fades over DEATH_FADE_TIME, and Remove is scheduled one second later if
        /// the object is still active.
        /// </summary>
        protected virtual void DeathAnimation()
        {
            switch (movingType)
            {
                case EMovingType.TwoLegs: LeanTween.rotateLocal(gameObject, transform.localRotation.eulerAngles + 90 * CVector3.left, 1); break;
                case EMovingType.FourLegs:
                    Vector3 leftRight = Random.value < 0.5f ? CVector3.forward : CVector3.back;
                    LeanTween.rotateLocal(gameObject, transform.localRotation.eulerAngles + 90 * leftRight, 1);
                    break;
                case EMovingType.Flying: body.useGravity = true; break;
            }

            LTDescr fade = LeanTween.alpha(meshRenderer.gameObject, 0, DEATH_FADE_TIME);
            fade.setOnComplete(() =>
            {
                if (gameObject.activeSelf)
                    this.Timer(Remove, 1);
            });
        }

        /// <summary>
        /// Setting the same state again is ignored, so the animation is not restarted.
        /// </summary>
        public void SetMovingState(EMovingState pState)
        {
            if (movingState == pState)
                return;

            movingState = pState;
            ReloadAnimations();
        }

        /// <summary>
        /// animSpeed is read after movingState has changed, so the new state's speed is used.
        /// Walking, Running and Following recompute velocity from the facing; Standing, Attacking,
        /// Eating and Dead stop the NPC; Dead disables the animator instead of animating. None
        /// matches no case and changes nothing.
        /// </summary>
        private void ReloadAnimations()
        {
            switch (movingState)
            {
                case EMovingState.Standing:
                    Animate(Animations.Idle, animSpeed);

                    velocity = CVector3.zero;
                    break;
                case EMovingState.Walking:
                    Animate(Animations.Walk, animSpeed);
                    RecomputeVelocity();
                    break;
                case EMovingState.Attacking:
                    Animate(Animations.Attack, animSpeed);
                    velocity = CVector3.zero;
                    break;
                case EMovingState.Running:
                case EMovingState.Following:

                    Animate(Animations.Run, animSpeed);
                    RecomputeVelocity();
                    break;

                case EMovingState.Eating:
                    Animate(Animations.Eat, animSpeed);
                    velocity = CVector3.zero;
                    break;
                case EMovingState.Dead:
                    anim.enabled = false;
                    velocity = CVector3.zero;
                    break;
            }
        }

        protected void SetIdle()
        {
            SetMovingState(EMovingState.Standing);
        }

        /// <summary>
        /// With p3D the NPC also pitches by up to 45 degrees either way; the yaw is always exactly
        /// 45 degrees left or right.
        /// </summary>
        protected void  SetRandomLookingDirection(bool p3D = false)
        {
            if (p3D) transform.Rotate(CVector3.right, Random.Range(-45f, 45f));
            SetRotation(Random.value < 0.5f ? -45f : 45f);
        }

        public virtual void SetLookingDirection(Vector3 pLookAtVec)
        {
            // The target is moved to the NPC's own height so that LookAt only turns it about the
            // vertical axis.
            pLookAtVec.y = transform.position.y;

            transform.LookAt(pLookAtVec);

            if (isInMove)
                RecomputeVelocity();
        }

        public void SetRotation(float pAngle)
        {
            transform.Rotate(CVector3.up, pAngle);

            if (isInMove)
                RecomputeVelocity();
        }

        public void Pause(bool pValue)
        {
            if (anim != null)
                anim.speed = pValue ? 0 : 1;
        }

        /// <summary>
        /// Drops the vertical part of the facing without renormalizing; after a 45 degree pitch the
        /// horizontal part has length about 0.71, so the NPC covers 71 percent of speed.
        /// </summary>
        protected virtual void RecomputeVelocity()
        {
            var forward = transform.forward;
            forward.x *= speed;
            forward.y = 0;
            forward.z *= speed;

            velocity = forward;
        }
                
        /// <summary>
        /// On a spike block the NPC takes the block's weapon damage, hits the block back with
        /// spikesDamageInfo and ignores further spike collisions for one second. Null or non-spike
        /// blocks return false.
        /// </summary>
        protected bool TryToGetDamage(CBlock pBlock)
        {
            if (pBlock != null && pBlock.isSpikes)
            {
                audioHandle.PlaySound(EOthersSound.Spikes);

                GetDamage(pBlock.weaponInfo.CreateDamageInfo());
                pBlock.GetDamage(spikesDamageInfo);

                canGetDamage = false;
                this.Timer(() => canGetDamage = true, 1);

                return true;
            }

            return false;
        }

        protected virtual void MakeRandomDecision(bool pForced = false)
        {
        }

        /// <summary>
        /// Each entry is rolled on its own: an entry with probability 0.3 is included when
        /// Random.value is below 0.3, so any number of entries, none included, can drop.
        /// </summary>
        public List<SReward> GetRewards()
        {
            var rewards = new List<SReward>();

            for (var rewardIdx = 0; rewardIdx < this.rewards.Length; rewardIdx++)
            {
                var reward = this.rewards[rewardIdx];
                if (Random.value < reward.probability)
                    rewards.Add(reward);
            }

            return rewards;
        }

#region SAVE

        /// <summary>
        /// Copies the live state into the stored template; health and armor come from the damage
        /// handler, so Spawn must already have run.
        /// </summary>
        public virtual CSerializedNPC Save()
        {
            var npc         = serializedNpc;
            npc.velocity    = velocity;
            npc.state       = movingState;
            npc.health      = damageHandler.Health;
            npc.armor       = damageHandler.armor;
            npc.rotation    = transform.rotation;
            npc.position    = transform.position;
            npc.type        = typeOfNpc;

            return npc;
        }

#endregion
                
        /// <summary>
        /// True only if every ray of the width's layout is clear for RAY_LENGTH on the collidable
        /// layers from pPosition along pDirection; a width outside 1 to 3 reports no space.
        /// </summary>
        protected bool CastRays(Vector3 pPosition, Vector3 pDirection)
        {
            var right = transform.right;

            switch (size.x)
            {
                case 1:
                    return  !Physics.Raycast(pPosition + right * AI_UPDATE_TIMER, pDirection, RAY_LENGTH, LayerMasks.Collidable, QueryTriggerInteraction.Ignore) &&
                            !Physics.Raycast(pPosition - right * AI_UPDATE_TIMER, pDirection, RAY_LENGTH, LayerMasks.Collidable, QueryTriggerInteraction.Ignore);
                case 2:
                    return  !Physics.Raycast(pPosition + right * 0.8f           , pDirection, RAY_LENGTH, LayerMasks.Collidable, QueryTriggerInteraction.Ignore) &&
                            !Physics.Raycast(pPosition                          , pDirection, RAY_LENGTH, LayerMasks.Collidable, QueryTriggerInteraction.Ignore) &&
                            !Physics.Raycast(pPosition - right * 0.8f           , pDirection, RAY_LENGTH, LayerMasks.Collidable, QueryTriggerInteraction.Ignore);
                case 3:
                    return  !Physics.Raycast(pPosition + right * 1.35f          , pDirection, RAY_LENGTH, LayerMasks.Collidable, QueryTriggerInteraction.Ignore) &&
                            !Physics.Raycast(pPosition + right * 0.45f          , pDirection, RAY_LENGTH, LayerMasks.Collidable, QueryTriggerInteraction.Ignore) &&
                            !Physics.Raycast(pPosition - right * 0.45f          , pDirection, RAY_LENGTH, LayerMasks.Collidable, QueryTriggerInteraction.Ignore) &&
                            !Physics.Raycast(pPosition - right * 1.35f          , pDirection, RAY_LENGTH, LayerMasks.Collidable, QueryTriggerInteraction.Ignore);
            }

            return false;
        }

        public override string ToString()
        {
            return $"{npcType} {new CPosition3(transform.position, true)}";
        }
    }
}
