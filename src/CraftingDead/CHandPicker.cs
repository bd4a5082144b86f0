/*
 * Turns the player's touch input into hand actions each frame: eating the held food, opening
 * chests, crafting stations and doors, attacking blocks or NPCs, shooting a bow, or placing the
 * held block. Update reads tap and hold state from the touch controller and raycasts from the last
 * touch position. It then passes the hit to TryInteract, WeaponHandle (which leads to Attack or
 * TryShoot) or BuildHandle. The canBuild and canDamage flags gate those actions. A build clears
 * both, and they stay off until EnableBuild or EnableDamage is called or, for a bare hand, a timer
 * restores canDamage. The last placed block is remembered for a few seconds and passed to
 * GetDamage. SetHand must run before these paths are used, because it sets the held item that
 * decides most branches.
 */
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Timers;
using UnityEngine.EventSystems;
using SolvoTix;
using SolvoTix.Mobile;
namespace CraftingDead
{
    public class CHandPicker : CMonoBehaviour
    {
        /// <summary>
        /// Despite its tooltip, this value is read only as the delay after a bare-hand attack
        /// before canDamage is turned back on in WeaponHandle.
        /// </summary>
        [Tooltip("Pocet sekund medzi stavenim")]
        [SerializeField] protected float handUseSpeed = 0.3F;
        [Tooltip("Povinne. Kostka oznacujici, kam/co se bude stavet/borit")]
        [SerializeField] protected COutlineCube outlineBox;
        /// <summary>
        /// Shared reach for every raycast in this class: aiming, interaction, building and
        /// attacking.
        /// </summary>
        public const float RAYCAST_DISTANCE = 9F;
        /// <summary>
        /// A released touch counts as a tap (isTap) only when it lasted less than this many
        /// seconds.
        /// </summary>
        [Tooltip("Cas, do ktereho se postavi blok")]
        [SerializeField] protected float buildTapTime = 0.25f;
        /// <summary>
        /// Together with holdTapTime this sets a window, from 0.5 to 0.7 seconds by default, in
        /// which isTimeForTap can fire one attack for a touch that has not moved.
        /// </summary>
        [Tooltip("Cas, od ktereho se s blokem zbori prvni blok")]
        [SerializeField] protected float attackTapTime = 0.5F;
        [Tooltip("Cas, od ktereho se s blokem bori opakovane")]
        [SerializeField] protected float holdTapTime = 0.7F;
        /// <summary>
        /// How long, in seconds, lastBuiltBlock stays set after a build; BuildHandle starts this
        /// timer and Attack cancels it.
        /// </summary>
        [Tooltip("Pocet vterin, kdy muze hrac instantne odebrat posledni postaveny blok")]
        [SerializeField] protected float timeInstantBlockDestroy = 5F;

        [Tooltip("Povinne. Reference na objekt v ruce")]
        [SerializeField] private CInHandChunk handChunk = null;
        [Tooltip("Povinne. Reference na ovladaci prvek Joystick")]
        [SerializeField] private Joystick joystick = null;
        [Tooltip("Prave drzena zbran")]
        public CHandItemController handWeapon;
        [Tooltip("Panel zobrazujici pocet zivotu bloku/NPC ..")]
        [SerializeField] private CHealthSlider healthSlider;
        [Tooltip("Povinne. Manazer ovladajici ikony leveho horniho panelu")]
        [SerializeField] public CInfoPlayerManager InfoPlayerManager = null;
        [Tooltip("Particle system pro particle efekt boreni bloku")]
        [SerializeField] private GameObject blockParticleSystem = null;
        [Tooltip("Material pro particle efekt boreni bloku")]
        [SerializeField] private Material blockParticleMaterial = null;
        [Tooltip("Povinne. UI prvky dostupne pri moznosti stavet")]
        [SerializeField] private GameObject[] guiBuild = null;
        [Tooltip("Pozice kamery")]
        [SerializeField] private Transform cameraTransform = null;
        [Tooltip("Reference na ovladani efektu krve")]
        [SerializeField] private CBloodParticleManager bloodParticleManager = null;

        private CWorld world;
        private CPlayerManager playerManager;
        private DamageSource damageSource;
        private CInGameManager inGameManager;
        private CInGameController inGameController;
        private CTooltipController tooltipController;
        private CTouchController fpsTouchController;
        /// <summary>
        /// Item currently held; null means a bare hand, which every branch below treats like a
        /// weapon.
        /// </summary>
        private CBlockDataBase handBlock;
        private ParticleSystem blockParticleEmitter;
        /// <summary>
        /// Set by BuildHandle and compared in Attack so that GetDamage is told whether the struck
        /// block is the one just placed; the timer below clears it.
        /// </summary>
        private CBlock lastBuiltBlock;
        private IEnumerator lastBuiltBlockTimer;
        /// <summary>
        /// Only Weapon-category items use their own config entry; bare hands and held blocks or
        /// food all fall back to the hand weapon info.
        /// </summary>
        protected WeaponInfo currentWeaponInfo
        {
            get
            {
                return handBlock != null && handBlock.category == EBlockCategory.Weapon ?
                    CConfigWeapons.GetWeaponInfo(handBlock.type)
                    :
                    CConfigWeapons.C_HAND_WEAPON_INFO;
            }
        }

        /// <summary>
        /// With a bare hand the default NPC range applies; otherwise the held item's range is used,
        /// whatever its category.
        /// </summary>
        protected float npcRange
        {
            get { return this.handBlock == null ? CConfigPlayer.DEFAULT_NPC_RANGE : handBlock.range; }
        }

        /// <summary>
        /// One-shot gates: each is cleared after an action and must be reset through EnableDamage,
        /// EnableBuild, SetHand or the bare-hand timer before the next action.
        /// </summary>
        private bool canDamage = true;
        private bool canBuild = true;
        /// <summary>
        /// Orientation set by SetDirection and read at build time; BuildHandle uses the rotations
        /// only for blocks that are not CGameObjectBlockData.
        /// </summary>
        private EDirection frontSide = EDirection.Front;
        private ERotation rotationX, rotationZ;
        /// <summary>
        /// Offsets passed to the hand-chunk bobbing animation in OnHandMove for standing still and
        /// for moving.
        /// </summary>
        private static readonly Vector3 idleVector = new Vector3(0, 0.02f, 0.1f);
        private static readonly Vector3 moveVector = new Vector3(0, 0f, 0.3f);
        private bool isDraggingJoystick
        {
            get { return joystick.IsJoystickHolded(); }
        }
        /// <summary>
        /// True only for a tap released before buildTapTime, so a longer press never counts as a
        /// tap.
        /// </summary>
        private bool isTap
        {
            get { return fpsTouchController.isTap && fpsTouchController.timeFromStart < buildTapTime; }
        }
        private bool wasHold
        {
            get { return fpsTouchController.wasHold; }
        }
        private bool isHold
        {
            get { return fpsTouchController.isHold; }
        }
        private bool isTouch
        {
            get { return fpsTouchController.isAnyTouch; }
        }
        /// <summary>
        /// Reading this property has a side effect. When it returns true it sets firstTap on the
        /// touch controller, so it fires at most once until that flag is cleared elsewhere. In
        /// Update it is reached only through short-circuit evaluation, when no hold is active.
        /// </summary>
        private bool isTimeForTap
        {
            get
            {
                if (!fpsTouchController.firstTap &&
                !fpsTouchController.hasMoved &&
                (fpsTouchController.timeFromStart > attackTapTime && fpsTouchController.timeFromStart < holdTapTime))
                {
                    fpsTouchController.firstTap = true;
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Steps 0.005 units (normal/200) back into the surface before rounding, so a hit on a
        /// block face resolves to the block that was hit and not to its empty neighbour.
        /// </summary>
        public CPosition3 AimedBlockPos
        {
            get
            {
                RaycastHit hit;
                var ray = Camera.main.ScreenPointToRay(fpsTouchController.lastTouchPosition);
                Physics.Raycast(ray, out hit, RAYCAST_DISTANCE, LayerMasks.WithoutLight);
                return new CPosition3(
                    (Mathf.RoundToInt(hit.point.x - hit.normal.x / 200)),
                    (Mathf.RoundToInt(hit.point.y - hit.normal.y / 200)),
                    (Mathf.RoundToInt(hit.point.z - hit.normal.z / 200))
                );
            }
        }
        public CBlock aimedBlock
        {
            get
            {
                return world.GetBlock(AimedBlockPos);
            }
        }
        public EBlockType HandedBlock
        {
            get { return handBlock == null ? EBlockType.None : handBlock.type; }
        }
        /// <summary>
        /// Switching items turns on the build HUD only for Block-category items, shows the weapon
        /// model only for weapons and lights the player only for a torch.
        /// </summary>
        public void SetHand(CBlockDataBase pBlock)
        {
            this.handBlock = pBlock;
            SetActiveGUIBuild(handBlock != null && handBlock.category == EBlockCategory.Block);

            if (handBlock != null && handBlock.category == EBlockCategory.Weapon)
                handWeapon.ShowWeapon(handBlock.type);
            else
                handWeapon.HideWeapon();

            bool torchLightActive = handBlock != null && handBlock.type == EBlockType.Torch;
            playerManager.ToggleLight(torchLightActive);
            // Re-enabling damage and resetting the bow mean a lockout or bow draw left from the
            // previous item never carries over; canBuild is not touched here.
            EnableDamage();
            ResetBow();
        }

        private void SetActiveGUIBuild(bool pState)
        {
            for (int i = 0; i < guiBuild.Length; i++)
            {
                inGameController.hudMenu.SetHudObject(guiBuild[i], pState);
            }
        }

        /// <summary>
        /// Set blocks orientation direction
        /// </summary>
        public void SetDirection(EDirection pDirection, ERotation pRotationX, ERotation pRotationZ)
        {
            // Stored only; the values take effect at the next successful BuildHandle.
            frontSide = pDirection;
            rotationX = pRotationX;
            rotationZ = pRotationZ;
        }

        /// <summary>
        /// Depends on the CInGameController singleton already existing. Every cached reference
        /// below comes from it, and the particle emitter must sit on blockParticleSystem.
        /// </summary>
        private void Awake()
        {
            CAssert.AutoCheck(this, EObjectsToCheck.All, EPublicFieldsSettings.All);
            var inGameControllerInstance = CSingleton<CInGameController>.Instance;
            inGameController = inGameControllerInstance;
            tooltipController = inGameControllerInstance.tooltipController;
            world = inGameControllerInstance.world;
            playerManager = inGameControllerInstance.playerManager;
            inGameManager = inGameControllerInstance.inGameManager;
            fpsTouchController = inGameControllerInstance.firstPersonController.touchController;
            blockParticleEmitter = blockParticleSystem.GetComponent<ParticleSystem>();
            damageSource = new DamageSource(inGameControllerInstance.playerTransform, playerManager);
        }

        private void Update()
        {
            // All hand input is ignored while the game is paused or a non-pausing menu is open.
            if (inGameController.paused || inGameManager.IsInNotPausedMenu) return;

            // Eating takes priority on a tap and ends the frame; bow animations are checked only
            // on frames without a tap.
            if (isTap)
            {
                if (TryToEatFood())
                    return;
            }
            else
            {
                handWeapon.CheckBowAnimations();
            }

            // The ray starts at the last touch position, not at the screen centre, so aiming
            // follows the finger.
            RaycastHit hit;
            var ray = Camera.main.ScreenPointToRay(fpsTouchController.lastTouchPosition);
            var collides = Physics.Raycast(ray, out hit, RAYCAST_DISTANCE, LayerMasks.WithoutLight);

            // A tap on a chest, furnace, workbench or door is used up by the interaction, so it
            // never also attacks or builds.
            if (isTap && TryInteract(ref hit))
                return;

            if (collides)
            {
                // Billboard items suppress both the outline and building (BuildHandle returns
                // early for them).
                bool haveBillboard = handBlock != null && CConfigBlocks.IsBlockBillboard(handBlock.category);
                // A bare hand counts as a weapon, so with nothing held taps and holds attack
                // instead of build.
                bool haveWeapon = handBlock == null || handBlock.category == EBlockCategory.Weapon;

                // The outline appears only while a touch is down and is not the joystick; a bow
                // also hides it.
                if (isTouch && !isDraggingJoystick)
                {
                    if (!haveBillboard && !handWeapon.IsBowInHand)
                    {
                        ShowGreenBox(ref hit, haveWeapon);
                    }
                }
                else
                {
                    outlineBox.Hide();
                }

                ShowInfo(hit);

                // Example: holding a block, a 0.1 s tap builds. A still press held into the
                // 0.5–0.7 s window attacks once through isTimeForTap. With a bare hand or a
                // weapon, any tap or a hold (without a bow) goes to WeaponHandle.
                if ((haveWeapon && (isTap || (isHold && !handWeapon.IsBowInHand))) || ((isHold || isTimeForTap) && !handWeapon.IsBowInHand))
                    WeaponHandle(hit);
                else if (isTap && !wasHold)
                    BuildHandle(hit, haveBillboard);
            }
            else if (isTap || (isHold && !handWeapon.IsBowInHand))
            {
                WeaponHandle(hit);
                HideGreenBox();
                healthSlider.HideSlider();
            }
            else
            {
                HideGreenBox();
                healthSlider.HideSlider();
            }
        }

        /// <summary>
        /// Slightly more than half a unit, so the build overlap test also catches colliders that
        /// only touch the target cell.
        /// </summary>
        private static readonly Vector3 halfExtents = new Vector3(0.51f, 0.51f, 0.51f);

        /// <summary>
        /// Resolves the hit block by stepping 0.05 units into the surface before rounding. Example:
        /// a face at x = 3.5 with normal (-1,0,0) gives 3.55, which rounds to 4, the struck block.
        /// Without the step, 3.5 could round to either side. Returns true only for the four handled
        /// block kinds.
        /// </summary>
        private bool TryInteract(ref RaycastHit hit)
        {
            var aimedBlockWorldPos = new Vector3(
                (Mathf.RoundToInt(hit.point.x - hit.normal.x / 20)),
                (Mathf.RoundToInt(hit.point.y - hit.normal.y / 20)),
                (Mathf.RoundToInt(hit.point.z - hit.normal.z / 20))
            );
            CBlock aimedBlock = world.GetBlock(new CPosition3(Mathf.RoundToInt(aimedBlockWorldPos.x), Mathf.RoundToInt(aimedBlockWorldPos.y), Mathf.RoundToInt(aimedBlockWorldPos.z)));
            if (aimedBlock == null)
                return false;

            // Multi-cell objects point their extra cells to a parent; the parent's type and
            // position are used so any cell opens the same object.
            if (aimedBlock.parentBlock != null)
            {
                aimedBlock = aimedBlock.parentBlock;
                aimedBlockWorldPos = aimedBlock.globalVector;
            }

            switch (aimedBlock.type)
            {
                // The chest menu is toggled every time, but items are reloaded only when the aimed
                // chest differs from the one already open, so tapping the same chest again just
                // toggles it.
                case EBlockType.Chest:
                    CObjectChest openChest = world.currentChest;
                    CObjectChest chest = world.GetChest(aimedBlock.globalPosition);
                    inGameController.chestMenu.ToogleMenu();
                    if (openChest != chest)
                    {
                        world.currentChest = chest;
                        world.currentChest.LoadItemsToMenu();
                    }
                    return true;
                // Furnace and workbench both open the crafting view through the same two menu
                // calls.
                case EBlockType.Furnace:
                    inGameController.crossMenu.CraftClick();
                    inGameController.bottomBar.ItemInventoryClick();
                    return true;
                case EBlockType.Workbench:
                    inGameController.crossMenu.CraftClick();
                    inGameController.bottomBar.ItemInventoryClick();
                    return true;
                // All door materials share one path: play the sound, flip the door's open state,
                // then refresh the chunk that contains the door so the change shows.
                case EBlockType.DoorIron:
                case EBlockType.DoorWood:
                case EBlockType.DoorGold:
                case EBlockType.DoorDia:
                    playerManager.audioHandle.PlaySound(EOthersSound.Doors);
                    world.InverseDoorOpen(aimedBlockWorldPos);
                    world.GetChunkByWorldPosition(aimedBlockWorldPos).UpdateNext();
                    return true;
            }

            return false;
        }

        /// <summary>
        /// A non-zero food value marks the held item as food. The eat effect, sound and removal of
        /// one item happen even when positive food cannot heal at full health. Returns true so
        /// Update skips the rest of the frame.
        /// </summary>
        private bool TryToEatFood()
        {
            var foodPoints = CConfigBlocks.GetFoodData(HandedBlock);

            if (foodPoints != 0)
            {
                PlayDamageEffect((playerManager.transform.localPosition + playerManager.transform.forward), handBlock.texture);
                InfoPlayerManager.PulseHealth();
                OnHandUsed(true);
                playerManager.audioHandle.PlaySound(EPlayerSound.EatFood);

                // Positive (cooked) food heals only below max health; negative (raw) food is
                // always applied and lowers health.
                if (playerManager.damageHandler.Health != playerManager.damageHandler.MaxHealth && foodPoints > 0) //Pozitivne jidlo (uvarene)
                {
                    playerManager.GainHealth(foodPoints);
                }
                else if (foodPoints < 0) //Negativni jidlo (nevarene)
                {
                    playerManager.GainHealth(foodPoints);
                }

                inGameController.crossMenu.GetBlockManager().RemoveItem(HandedBlock, 1);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Enable damage every hand useage
        /// </summary>
        public void EnableDamage()
        {
            canDamage = true;
        }

        /// <summary>
        /// Enable build every hand useage
        /// </summary>
        public void EnableBuild()
        {
            canBuild = true;
        }

        /// <summary>
        /// Vezme dany item, zkusi zjistit, kde se nachazi bod dotyku a tam volat metodu pro postaveni itemu, pokud je to mozne.
        /// </summary>
        private void BuildHandle(RaycastHit pHit, bool pHaveBillboard)
        {
            // Building needs canBuild; the use animation plays before the billboard check, so
            // billboard items still animate without placing anything.
            if (canBuild == false) return;
            OnHandUsed(false);

            if (pHaveBillboard) return;

            // Starts from the cell just inside the hit face, which is the target when that block
            // is rebuildable and can be replaced in place.
            Vector3 blockPositionBuild = new Vector3(
                (Mathf.RoundToInt(pHit.point.x - pHit.normal.x / 20)),
                (Mathf.RoundToInt(pHit.point.y - pHit.normal.y / 20)),
                (Mathf.RoundToInt(pHit.point.z - pHit.normal.z / 20))
            );

            var aimedBlock = world.GetBlock(blockPositionBuild);
            var isRebuildable = false;
            if (aimedBlock != null)
            {
                isRebuildable = CConfigBlocks.GetBlockData(aimedBlock.type).rebuildable;
                // For a non-rebuildable block the target moves 0.05 units outward to the
                // neighbouring empty cell. Example: hit point x = 3.5, normal (-1,0,0) gives 3.45,
                // which rounds to 3. When no block is found, the inner cell stays the target.
                if (!isRebuildable)
                {
                    blockPositionBuild = pHit.point;
                    blockPositionBuild = new Vector3(
                        (Mathf.RoundToInt(blockPositionBuild.x + pHit.normal.x / 20)),
                        (Mathf.RoundToInt(pHit.point.y + pHit.normal.y / 20)),
                        (Mathf.RoundToInt(pHit.point.z + pHit.normal.z / 20))
                    );
                }
            }
            CDebug.DrawBox(blockPositionBuild, halfExtents, Quaternion.identity, Color.red);

            // Placing into a new cell needs no Living collider overlapping it, so the player or an
            // NPC cannot be built inside. Replacing a rebuildable block skips the test, and a
            // failed test leaves both gates open.
            if (isRebuildable || Physics.OverlapBox(blockPositionBuild, halfExtents, Quaternion.identity, LayerMasks.Living, QueryTriggerInteraction.Ignore).Length == 0)
            {
                // Game-object blocks face the player's camera quadrant with no extra rotation;
                // other blocks turn frontSide by that quadrant and use the stored rotations.
                SDirectionInfo directionInfo = handBlock is CGameObjectBlockData ?
                    new SDirectionInfo(GetPlayerDirection(), frontSide, ERotation.R0, ERotation.R0):
                    new SDirectionInfo(ComputeBlockDirection(frontSide), frontSide, rotationX, rotationZ);

                // Replacing a rebuildable block is reported with the PoiGenerator source, while a
                // normal placement uses PlayerOrNPC.
                if (isRebuildable)
                    lastBuiltBlock = world.CreateBlock(handBlock.type, blockPositionBuild, directionInfo, ESource.PoiGenerator);
                else
                    lastBuiltBlock = world.CreateBlock(handBlock.type, blockPositionBuild, directionInfo, ESource.PlayerOrNPC);

                var built = lastBuiltBlock != null;

                // Any earlier timer is stopped so the window restarts from this build. The new
                // timer starts even if CreateBlock returned null.
                if (lastBuiltBlockTimer != null)
                {
                    StopCoroutine(lastBuiltBlockTimer);
                    lastBuiltBlockTimer = null;
                }

                lastBuiltBlockTimer = this.Timer(() =>
                {
                    lastBuiltBlock = null;
                }, timeInstantBlockDestroy);

                if (built)
                {
                    OnBlockCreated(blockPositionBuild);
                }

                // Both gates close after any build attempt that passed the overlap test, whether
                // or not a block was created.
                canBuild = false;
                canDamage = false;
            }
        }

        private void OnBlockCreated(Vector3 pBlockPosition)
        {
            // A placed chest gets a storage object keyed by its position, which TryInteract later
            // looks up with GetChest.
            if (handBlock.type == EBlockType.Chest)
                world.chestMap.Add(pBlockPosition, new CObjectChest(pBlockPosition));

            playerManager.RemoveItem(handBlock.type, 1);
            playerManager.audioHandle.PlaySound(EPlayerSound.BuildBlock);
            HideGreenBox();
            healthSlider.HideSlider();
        }

        private void WeaponHandle(RaycastHit pHit)
        {
            // For a bow, a failed TryShoot returns before canDamage is cleared, so the next tap
            // can try again. A successful shot consumes an arrow and then closes the gate at the
            // end.
            if (!canDamage) return;

            if (handWeapon.IsBowInHand)
            {
                if (TryShoot())
                {
                    OnShoot();
                }
                else
                {
                    handWeapon.ResetAnimations();
                    handWeapon.SetAnimation(Animations.Idle);
                    return;
                }
            }
            else
            {
                var aimingNpc = pHit.transform != null && pHit.transform.gameObject.layer == Layer.NPC;
                OnHandUsed(true, aimingNpc);

                // Attack is called here only when no weapon is in hand; with a weapon, only the
                // swing animation is started here.
                if (!handWeapon.IsAnyWeaponInHand)
                {
                    Attack();

                    // A bare hand gets a timer that reopens canDamage after handUseSpeed. It is
                    // scheduled before the line that clears canDamage, so after 0.3 s by default
                    // the flag ends up true. A held non-weapon item stays locked until
                    // EnableDamage.
                    if (handBlock == null)
                    {
                        this.Timer(() =>
                        {
                            canDamage = true;
                        }, handUseSpeed);
                    }
                }
            }

            canDamage = false;
        }

        /// <summary>
        /// Funkce volana pri zautoceni na blok ci npc
        /// </summary>
        public void Attack()
        {
            // Casts its own ray instead of using Update's hit, so it can be called on its own and
            // aims at the current touch position.
            RaycastHit hit;
            var ray = Camera.main.ScreenPointToRay(fpsTouchController.lastTouchPosition);
            var collides = Physics.Raycast(ray, out hit, RAYCAST_DISTANCE, LayerMasks.WithoutLight);

            if (!collides) return;

            var damageInfo = currentWeaponInfo.CreateDamageInfo(damageSource);
            // An NPC is damaged only within npcRange, unless a bow is in hand. An NPC farther away
            // falls through to the block lookup below.
            if (hit.transform.gameObject.layer == Layer.NPC)
            {
                if (hit.distance <= npcRange || handWeapon.IsBowInHand)
                {
                    var npcBase = hit.transform.gameObject.GetComponent<CNpcBase>();
                    healthSlider.ShowSlider(npcBase.damageHandler);
                    HideGreenBox();

                    if (npcBase.alive)
                    {
                        npcBase.GetDamage(damageInfo, false);

                        if (npcBase.dead)
                            healthSlider.HideSlider();

                        healthSlider.UpdateSlider(npcBase.damageHandler);
                    }

                    // The NPC branch returns here with canDamage cleared, so block damage never
                    // applies on the same call.
                    StartCoroutine(bloodParticleManager.ShowBloodParticle(hit.point, transform.forward, true));
                    canDamage = false;
                    return;
                }
            }

            var aimedBlockPos = new CPosition3((Mathf.RoundToInt(hit.point.x - hit.normal.x / 20)), (Mathf.RoundToInt(hit.point.y - hit.normal.y / 20)), Mathf.RoundToInt(hit.point.z - hit.normal.z / 20));
            var block = world.GetBlock(aimedBlockPos);

            // When no block is found at the aimed cell, damage is re-enabled so the miss does not
            // lock out the next attempt.
            if (block == null)
            {
                canDamage = true;
                return;
            }

            PlayDamageEffect(aimedBlockPos.ToVector3(), block.texture);

            EBlockType type = block.type;
            var blockGameobject = block.blockData as CGameObjectBlockData;

            var isDestroyed = false;

            if (block.parentBlock != null || blockGameobject != null)
            {
                // Placeholder cells are swapped for their parent so the owning object takes the
                // damage and its type is used for the drop; the parent must carry game-object
                // data.
                if (block.type == EBlockType.Placeholder)
                {
                    block = block.parentBlock;
                    blockGameobject = block.blockData as CGameObjectBlockData;
                    type = block.type;

                    if (blockGameobject == null)
                    {
                        CDebug.LogError("Block neni prirazen k zadnemu blok parentu (chyba v definici bloku?)");
                        return;
                    }
                }

                // The second argument is true only when this is the block placed within the last
                // timeInstantBlockDestroy seconds.
                isDestroyed = block.GetDamage(damageInfo, lastBuiltBlock == block);
            }
            else
            {
                isDestroyed = block.GetDamage(damageInfo, lastBuiltBlock == block);
            }

            if (isDestroyed)
            {
                // Breaking a block ends the recent-build window, but only while its timer is still
                // running.
                if (lastBuiltBlockTimer != null)
                {
                    StopCoroutine(lastBuiltBlockTimer);
                    lastBuiltBlockTimer = null;
                    lastBuiltBlock = null;
                }

                HideGreenBox();

                // Breaking a block gives one item of its type (the parent's type for
                // placeholders); spike blocks give nothing.
                if (!CConfigBlocks.IsBlockSpikes(type))
                    playerManager.AddItem(type, 1);
            }
            else
            {
                healthSlider.UpdateSlider(block.DamageHandler);
            }
        }

        /// <summary>
        /// Funkce starajici se o zobrazeni odebiraciho pasu zivota u nepritel/bloku
        /// </summary>
        /// <param name="pHit">Raycast</param>
        private void ShowInfo(RaycastHit pHit)
        {
            // NPCs show their health only while alive. With a non-bow item a block shows its
            // health bar, and an empty cell hides both bar and outline. With a bow, both are
            // always hidden.
            if (pHit.transform.gameObject.layer == Layer.NPC)
            {
                var npcBase = pHit.transform.gameObject.GetComponent<CNpcBase>();
                if (!npcBase.alive)
                    healthSlider.HideSlider();
                else
                    healthSlider.ShowSlider(npcBase.damageHandler);
                HideGreenBox();
            }
            else if (!handWeapon.IsBowInHand)
            {
                CPosition3 aimedBlockPos = new CPosition3(
                    Mathf.RoundToInt(pHit.point.x - pHit.normal.x / 20),
                    Mathf.RoundToInt(pHit.point.y - pHit.normal.y / 20),
                    Mathf.RoundToInt(pHit.point.z - pHit.normal.z / 20));

                CBlock aimedBlock = world.GetBlock(aimedBlockPos);
                if (aimedBlock == null)
                {
                    HideGreenBox();
                    healthSlider.HideSlider();
                    return;
                }
                healthSlider.ShowSlider(aimedBlock.DamageHandler);
            }
            else
            {
                healthSlider.HideSlider();
                HideGreenBox();
            }
        }

        /// <summary>
		/// Funkce starajici se o spravne zobrazeni a vykresleni zelenote ramecku a na spravnem miste <para> Nastavuje se vzdyt u zpracovani dotyku!!! jednoduse nemuze se updatovat, jinak mi spatne pocita udaje.</para>
		/// </summary> 
        /// <param name="pHit">Raycast</param>
        /// <param name="pHaveWeapon">Jestli je v ruce zbran</param>
        private void ShowGreenBox(ref RaycastHit pHit, bool pHaveWeapon)
        {
            // On an NPC the outline is left as it is; ShowInfo, called right after in Update,
            // hides it.
            if (pHit.transform.gameObject.layer == Layer.NPC) return;

            CBlock aimedBlock = null;
            if (!pHaveWeapon)
            {
                var aimedBlockPos = new CPosition3(
                    Mathf.RoundToInt(pHit.point.x - pHit.normal.x / 20),
                    Mathf.RoundToInt(pHit.point.y - pHit.normal.y / 20),
                    Mathf.RoundToInt(pHit.point.z - pHit.normal.z / 20));
                aimedBlock = world.GetBlock(aimedBlockPos);
            }

            Vector3 aimedBlockPosWorld;
            // A weapon, or a rebuildable target, outlines the cell just inside the hit face, the
            // one that would be damaged or replaced.
            if (pHaveWeapon || (aimedBlock != null && CConfigBlocks.GetBlockData(aimedBlock.type).rebuildable))
            {
                aimedBlockPosWorld = new Vector3(
                    Mathf.RoundToInt(pHit.point.x - pHit.normal.x / 20),
                    Mathf.RoundToInt(pHit.point.y - pHit.normal.y / 20),
                    Mathf.RoundToInt(pHit.point.z - pHit.normal.z / 20));

                outlineBox.Show(aimedBlockPosWorld);
            }
            else
            {
                // Otherwise the outline goes 0.05 units outward to the neighbouring cell where the
                // held block would be placed.
                aimedBlockPosWorld = new Vector3(
                    Mathf.RoundToInt(pHit.point.x + pHit.normal.x / 20),
                    Mathf.RoundToInt(pHit.point.y + pHit.normal.y / 20),
                    Mathf.RoundToInt(pHit.point.z + pHit.normal.z / 20));

                outlineBox.Show(aimedBlockPosWorld);
            }
        }

        private void HideGreenBox()
        {
            outlineBox.Hide();
        }

        /// <summary>
        /// A bare hand plays nothing. Weapons pick an animation from their type, and any weapon
        /// type not listed, such as a bow, only gets its animations reset. Other items animate the
        /// hand chunk.
        /// </summary>
        private void OnHandUsed(bool pIsNotBuilding, bool pIsAimingNpc = false)
        {
            if (handBlock == null)
                return;

            if (handBlock.category == EBlockCategory.Weapon)
            {
                handWeapon.ResetAnimations();
                switch (handWeapon.GetHandedWeapon())
                {
                    case EBlockType.GoldShovel:
                    case EBlockType.DiaShovel:
                    case EBlockType.IronShovel:
                    case EBlockType.StoneShovel:
                        // Shovels dig blocks but swing when the hit is on an NPC.
                        handWeapon.SetAnimation(pIsAimingNpc ? Animations.Swing : Animations.Dig);
                        break;
                    case EBlockType.GoldHammer:
                    case EBlockType.GoldAxe:
                    case EBlockType.GoldPickAxe:
                    case EBlockType.DiaHammer:
                    case EBlockType.DiaAxe:
                    case EBlockType.DiaPickAxe:
                    case EBlockType.IronAxe:
                    case EBlockType.IronPickAxe:
                    case EBlockType.IronHammer:
                    case EBlockType.StoneHammer:
                    case EBlockType.StonePickAxe:
                    case EBlockType.StoneAxe:
                        handWeapon.SetAnimation(Animations.Swing);
                        break;
                    case EBlockType.GoldKnife:
                    case EBlockType.GoldSpear:
                    case EBlockType.DiaKnife:
                    case EBlockType.DiaSpear:
                    case EBlockType.IronKnife:
                    case EBlockType.IronSpear:
                    case EBlockType.StoneKnife:
                    case EBlockType.StoneSpear:
                        handWeapon.SetAnimation(Animations.Attack);
                        break;
                }
            }
            else
            {
                // The flag is true for eating and attacking and false for building, which the hand
                // chunk uses to choose its motion.
                handChunk.AnimateUsingObject(pIsNotBuilding);
            }
        }

        /// <summary>
        /// Starts the shooting animation only for Weapon-category items.
        /// </summary>
        private void OnShoot()
        {
            if (handBlock != null && handBlock.category == EBlockCategory.Weapon)
            {
                handWeapon.ResetAnimations();
                handWeapon.SetAnimation(Animations.StartShoot);
            }
        }

        /// <summary>
		/// Funkce pro aktivaci animace pohybu ruky nebo drzene zbrane.
		/// </summary>
		/// <param name="pIndex">0 = idle, ostatní = aktivní </param>
		public void OnHandMove(int pIndex)
        {
            // Does nothing with a bare hand. pIndex 0 means idle and any other value means moving.
            if (handBlock != null)
            {
                if (handBlock.category == EBlockCategory.Weapon)
                {
                    // Weapon animations switch only when no tap or hold is in progress, so a
                    // running attack animation is not cut off by movement.
                    if (!isTap && !isHold)
                    {
                        if (pIndex == 0)
                        {
                            handWeapon.ResetAnimations();
                            handWeapon.SetAnimation(Animations.Idle);
                        }
                        else
                        {
                            handWeapon.ResetAnimations();
                            handWeapon.SetAnimation(Animations.Run);
                        }
                    }
                }
                else
                {
                    // Non-weapon items bob the hand chunk with a slow idle offset (0.7) or a
                    // faster move offset (0.25).
                    if (pIndex == 0)
                    {
                        handChunk.AnimateMovingObject(idleVector, 0.7f);
                    }
                    else
                    {
                        handChunk.AnimateMovingObject(moveVector, 0.25f);
                    }
                }
            }
        }

        /// <summary>
        /// The arrow type comes from the held bow's material. One arrow is consumed only when at
        /// least one is in the inventory.
        /// </summary>
        public bool TryShoot()
        {
            EBlockType arrow = CConfigWeapons.GetArrowType(CConfigBlocks.GetWeaponMaterial(handWeapon.GetHandedWeapon()));
            if (playerManager.GetAmountItem(arrow) > 0)
            {
                playerManager.RemoveItem(arrow, 1);
                return true;
            }
            else
            {
                // The out-of-arrows tooltip is queued only when no tooltip is waiting, so repeated
                // taps do not pile up messages; it shows for 2 seconds.
                if (tooltipController.QueueSize == 0)
                    tooltipController.AddTooltip("Out of " + CTranslation.Instance.GetText("CrossMenu.CraftItem." + arrow), 2f);
                return false;
            }
        }
        /// <summary>
        /// When the weapon reports a failed shot, an arrow of the bow's type is given back.
        /// </summary>
        public void Shoot(Vector2 pOffsetUV)
        {
            // The refunded arrow type is derived the same way as in TryShoot, so it matches the
            // arrow that was consumed.
            if (!handWeapon.Shoot(pOffsetUV))
            {
                inGameController.playerManager.AddItem(CConfigWeapons.GetArrowType(CConfigBlocks.GetWeaponMaterial(handWeapon.GetHandedWeapon())), 1, false);
            }
        }

        public void ResetBow()
        {
            handWeapon.ResetBowWeapon();
        }

        /// <summary>
        /// Turns a facing by the camera's yaw quadrant. Example: yaw 90 falls in (45, 135], so
        /// Front becomes Right and Left becomes Front.
        /// </summary>
        public EDirection ComputeBlockDirection(EDirection pDirection)
        {
            var yAngle = cameraTransform.eulerAngles.y;
            // Quadrant limits are exclusive below and inclusive above, so a yaw of exactly 45
            // stays in the unrotated range.
            if (45 < yAngle && yAngle <= 135)
            {
                switch (pDirection)
                {
                    case EDirection.Front:
                        return EDirection.Right;
                    case EDirection.Right:
                        return EDirection.Back;
                    case EDirection.Back:
                        return EDirection.Left;
                    case EDirection.Left:
                        return EDirection.Front;
                }
            }
            else if (135 < yAngle && yAngle <= 225)
            {
                switch (pDirection)
                {
                    case EDirection.Front:
                        return EDirection.Back;
                    case EDirection.Right:
                        return EDirection.Left;
                    case EDirection.Back:
                        return EDirection.Front;
                    case EDirection.Left:
                        return EDirection.Right;
                }
            }
            else if (225 < yAngle && yAngle <= 315)
            {
                switch (pDirection)
                {
                    case EDirection.Front:
                        return EDirection.Left;
                    case EDirection.Left:
                        return EDirection.Back;
                    case EDirection.Back:
                        return EDirection.Right;
                    case EDirection.Right:
                        return EDirection.Front;
                }
            }

            // Yaw in (315, 360) or [0, 45], and any facing without a case in the matched quadrant,
            // is returned unchanged.
            return pDirection;
        }

        /// <summary>
        /// Maps the camera yaw onto four facings using the same quadrants as ComputeBlockDirection.
        /// Example: yaw 180 gives Back, while 10 or 350 gives Front.
        /// </summary>
        public EDirection GetPlayerDirection()
        {
            var yAngle = cameraTransform.eulerAngles.y;
            if (45 < yAngle && yAngle <= 135)
            {
                return EDirection.Right;
            }
            else if (135 < yAngle && yAngle <= 225)
            {
                return EDirection.Back;
            }
            else if (225 < yAngle && yAngle <= 315)
            {
                return EDirection.Left;
            }

            return EDirection.Front;
        }

        private void PlayDamageEffect(Vector3 pPos, Texture pTex)
        {
            blockParticleSystem.transform.position = pPos;
            // The texture is set on the shared material, so every renderer using that material
            // shows the last struck block's texture.
            blockParticleMaterial.SetTexture("_MainTex", pTex);
            // Stop and Clear before Play remove the previous burst, so each hit restarts the
            // effect instead of adding to it.
            blockParticleEmitter.Stop();
            blockParticleEmitter.Clear();
            blockParticleEmitter.Play();
        }
    }
}
