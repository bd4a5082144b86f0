/*
 * Spider enemy that climbs walls: while climbing it moves along its up axis with gravity off, and
 * a climbingSpeed of 1 or -1 records the direction. Each behaviour tick either keeps climbing
 * while blocks and clearance allow, or runs the wander and follow logic, which starts a climb when
 * the player is more than 0.25 higher or lower. HaveBlocksToClimb reads the base class's ray grid,
 * and CastRays checks clearance above or below the body. The climbing flag is saved and comes back
 * through Spawn and SetData.
 */
using UnityEngine;
using SolvoTix;

namespace CraftingDead
{
    public sealed class CSpider : CEnemyNpc
    {
       private bool climbing;
       private float climbingSpeed;

       /// <summary>
       /// Rays start at the top of the body (position raised by size.y) and go up.
       /// </summary>
       private bool hasSpaceUp
        {
            get
            {
                var pos = transform.position;
                pos.y += size.y;
                return CastRays(pos, CVector3.up);
            }
        }

        private bool hasSpaceDown
        {
            get
            {
                return CastRays(transform.position, CVector3.down);
            }
        }

        /// <summary>
        /// Needs a mostly continuous wall in rows 1 to size.y plus clearance overhead.
        /// </summary>
        private bool canClimbUp
        {
            get
            {
                return HaveBlocksToClimb(1, size.y) && hasSpaceUp;
            }
        }

        /// <summary>
        /// Checks rows 0 to size.y - 2 and clearance below the pivot.
        /// </summary>
        private bool canClimbDown
        {
            get
            {
                return HaveBlocksToClimb(0, size.y - 2) && hasSpaceDown;
            }
        }

        /// <summary>
        /// Hides the base method so Unity calls this one; the base setup runs first, then climbing
        /// is cleared.
        /// </summary>
        private new void Awake()
        {
            base.Awake();

            climbing = false;
            climbingSpeed = 0;
        }

        private new void OnEnable()
        {
            base.OnEnable();

            climbing = false;
            climbingSpeed = 0;

            anim.SetBool(Animations.Climbing, false);
        }

        protected override void SetData(bool pClimbing)
        {
            climbing = pClimbing;
            // The direction is not saved: the saved velocity along up gives it.
            if (pClimbing)
                StartClimb(Vector3.Dot(velocity, transform.up) < 0 ? -1 : 1);
        }

        /// <summary>
        /// Repeating the current direction does nothing; otherwise gravity is turned off and
        /// velocity is recomputed along up.
        /// </summary>
        private void StartClimb(float pVerticalSpeed)
        {
            if (climbingSpeed == pVerticalSpeed) return;

            climbing = true;
            climbingSpeed = pVerticalSpeed;

            anim.SetBool(Animations.Climbing, true);
            body.useGravity = false;

            RecomputeVelocity();
        }

        /// <summary>
        /// Does nothing when not climbing; restores gravity and horizontal velocity.
        /// </summary>
        private void StopClimb()
        {
            if (!climbing) return;

            climbing = false;
            climbingSpeed = 0;

            anim.SetBool(Animations.Climbing, false);
            body.useGravity = true;

            RecomputeVelocity();
        }

        private void NormalClimbingBehaviour()
        {
            if (climbingSpeed > 0)
            {
                if (canClimbUp)
                    StartClimb(1);
                else
                    StopClimb();
            }
            else if (climbingSpeed < 0)
            {
                if (canClimbDown)
                    StartClimb(-1);
                else
                    StopClimb();
            }
        }

        private void NormalBasicBehaviour()
        {
            var dir = GetPlayerDirection(true);

            if (canAttackAtPlayer && playerManager.alive && dir.magnitude < visibilityDistance)
            {
                if (HaveDirectRayToPlayer(60f, damageRange))
                    SetAttackingTarget(playerManager, false);
                else if (lastDamageWasFromPlayer || dayController.isNight || Vector3.Angle(dir, transform.forward) < visibilityAngle)
                    StartFollowPlayer();
            }
            else
            {
                // When something blocks rows 2 to size.y ahead, the spider jumps instead of
                // re-deciding.
                if (!HaveSpace(2, size.y))
                    jumping = true;
                else
                    MakeRandomDecision();
            }
        }

        protected override void NormalBehaviour()
        {
            if (climbing)
                NormalClimbingBehaviour();
            else
                NormalBasicBehaviour();
        }

        private void FollowingClimbingBehaviour()
        {
            var dir = GetPlayerDirection(true);

            if (dir.y > 0.25f) // ak je medzi hracom a NPC vyskovy rozdiel
            {
                if (canClimbUp)
                    StartClimb(1);
                else
                    StopClimb();
            }
            else if (dir.y < -0.25f)
            {
                if (canClimbDown)
                    StartClimb(-1);
                else
                    StopClimb();
            }
            else
                StopClimb();
        }

        /// <summary>
        /// A height difference over 0.25 either way starts a climb and ends this tick when a climb
        /// is possible; otherwise the range checks below run.
        /// </summary>
        private void FollowingBasicBehaviour()
        {
            var dir = GetPlayerDirection(true);
            if (dir.y > 0.25f) // ak je medzi hracom a NPC vyskovy rozdiel
            {
                if (canClimbUp)
                {
                    StartClimb(1);
                    return;
                }
                else
                    StopClimb();
            }
            else if (dir.y < -0.25f)
            {
                if (canClimbDown)
                {
                    StartClimb(-1);
                    return;
                }
                else
                    StopClimb();
            }

            // Ends the tick when the out-of-range handler returns false or the close-range handler
            // returns true; only otherwise is pathfinding adjusted.
            if (dir.magnitude > damageRange)
            {
                if (!OnPlayerOutOfDamageWhileFollowing())
                    return;
            }
            else if (PlayerIsCloseWhileFollowing())
                return;

            if (pathfindingState == 10 || pathfindingState == -10) // ak sa pri ceste niekde zasekol, tak skus nove hladanie cesty
                StopPathfinding(false);
            else if (isPathFindingActive)
                pathfindingState = System.Math.Sign(pathfindingState) * 10; // pathfinding sa nenasiel, skus to znova od rohu
        }

        protected override void FollowingBehaviour()
        {
            if (playerManager.dead)
            {
                StopFollowingPlayer();
                return;
            }

            // A pending jump skips the follow logic until FixedUpdate has applied it.
            if (climbing)
                FollowingClimbingBehaviour();
            else if (!jumping)
                FollowingBasicBehaviour();
        }

        /// <summary>
        /// Allows one gap: a row is a gap when it has no hit, the hit is an NPC, or the hit point
        /// lies more than 0.9 from frontMidPosition, and a second gap fails. For rows 1 to 2 with a
        /// near wall hit in row 1 and nothing in row 2, there is one gap and the result is true.
        /// </summary>
        private bool HaveBlocksToClimb(int minHeight, int maxHeight)
        {
            var gapFound = false;

            for (int height = minHeight; height <= maxHeight; height++)
            {
                var raycastHit = FindRaycastHit(height);

                if (!raycastHit.collider || raycastHit.collider.gameObject.layer == Layer.NPC || CVector3.Distance3D(raycastHit.point, frontMidPosition) > 0.9f)
                {
                    if (gapFound)
                        return false;

                    gapFound = true;
                }
            }

            return true;
        }

        /// <summary>
        /// While climbing it moves along up at climbingSpeed times speed, so -1 moves down;
        /// otherwise it moves along the full facing.
        /// </summary>
        protected override void RecomputeVelocity()
        {
            if (climbing)
                velocity = transform.up * (climbingSpeed * speed);
            else
                velocity = transform.forward * speed;
        }

#region SAVE

        public override CSerializedNPC Save()
        {
            var npc         = base.Save();
            npc.climb       = climbing;

            return npc;
        }

#endregion
    }
}
