/*
 * Base behaviour class for the game: its Log methods have empty bodies, and its bool conversion
 * checks only the C# reference, so a destroyed Unity object still converts to true.
 */
using System;
using UnityEngine;

namespace CraftingDead
{
    public class CMonoBehaviour : SolvoTix.CExtendedMonoBehaviour
    {
        public void Log(object message)
        {
        }

        public void LogWarning(object message)
        {
        }

        public void LogError(object message)
        {
        }

        public void LogException(Exception exception)
        {
        }

        public static implicit operator bool(CMonoBehaviour exists)
        {
            return !ReferenceEquals(exists, null);
        }
    }
}
