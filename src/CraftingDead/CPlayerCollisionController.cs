/*
 * When a collider carrying CEnemyNpc enters this trigger, that enemy is told to look toward this
 * object's current position.
 */
using UnityEngine;
using SolvoTix;

namespace CraftingDead
{
    public class CPlayerCollisionController : CMonoBehaviour
    {
        private void OnTriggerEnter(Collider pCollider)
        {
            var enemyNPC = pCollider.GetComponent<CEnemyNpc>();
            if(enemyNPC)
            {
                enemyNPC.SetLookingDirection(transform.position);
            }
        }
    }
}
