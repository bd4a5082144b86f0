/*
 * Ranged enemy: when its attack callback runs it stops attacking a missing or dead target, shoots
 * whenever it is damaging a block, and otherwise shoots only if HaveDirectRayToPlayer(60,
 * damageRange) passes, falling back to OnPlayerGotAwayForShoot.
 */
using UnityEngine;
using SolvoTix;

namespace CraftingDead
{
    public sealed class CShootingEnemy : CEnemyNpc
    {
        protected override void OnAttackAnimation()
        {
            if (attackingTarget == null || attackingTarget.dead)
            {
                StopAttacking(true);
                return;
            }

            if (isDamagingBlock)
                ShootArrow();
            else
            {
                if (HaveDirectRayToPlayer(60f, damageRange))
                    ShootArrow();
                else
                    OnPlayerGotAwayForShoot();
            }
        }

        private void ShootArrow()
        {
            var pos = transform.position + transform.forward;
            pos.y += damageHeight;

            var rot = Quaternion.LookRotation(playerTransform.position - pos);
            // Adds up to 1.9 degrees of random yaw and a pitch between 2 degrees down and 18
            // degrees up, so most shots leave above the direct line.
            rot *= Quaternion.Euler(CVector3.up   * Random.Range(-1.9f, 1.9f));
            rot *= Quaternion.Euler(CVector3.left * Random.Range(-2f, 18f));

            gameController.handItemController.ShootArrow(transform, pos, rot, default);
            audioHandle.PlaySound(EWeaponType.Bow);
        }
    }
}
