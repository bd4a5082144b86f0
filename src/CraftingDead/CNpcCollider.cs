/*
 * Component that gives an NPC collider one public flag, IsHead.
 */
using UnityEngine;
using SolvoTix;

namespace CraftingDead
{
    public class CNpcCollider : CMonoBehaviour 
    {
        public bool IsHead;
    }
}
