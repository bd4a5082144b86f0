/*
 * Declares a component type derived from CMonoBehaviour that defines no members of its own.
 */
using UnityEngine;
using SolvoTix;

namespace CraftingDead
{
    public class CLiveCoroutines : CMonoBehaviour
    {
    }
}
