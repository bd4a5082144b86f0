/*
 * Static helpers used across the block world. Most rotate points, vectors and offsets by a block's
 * orientation. The yaw comes from blockDirection in 90-degree steps (Right 90, Back 180, Left 270,
 * anything else 0), and blockRotationX and blockRotationZ are used as Euler degrees. Others turn
 * EDirection values by quarter turns, work out whether a hit struck a player, an NPC or a world
 * block, list grid cells ring by ring around a centre, convert between dictionaries and parallel
 * arrays or lists, write integers as little-endian bytes, estimate light from the nearest light
 * source, and map damage types to sounds. Apart from the readonly fields, nothing here holds
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SolvoTix;

namespace CraftingDead
{
    public static class CUtility
    {
        public static readonly UnityEngine.Vector3 rotateYPlus90 = new Vector3( 0f, 90f, 0f );
        public static readonly UnityEngine.Vector3 rotateYPlus180 = new Vector3( 0f, 180f, 0f );
        public static readonly RaycastHit emptyHit = new RaycastHit();

        /// <summary>
        /// Parsing ignores case. An unknown name makes Enum.Parse throw ArgumentException, and
        /// numeric strings are accepted as underlying values.
        /// </summary>
        public static T ParseEnum<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        public static CPosition3 RotatePoint(CPosition3 point, Vector3 angles)
        {
            return point * Quaternion.Euler(angles);
        }

        public static CPosition3 RotatePointAroundPivot(CPosition3 point, CPosition3 pivot, Vector3 angles)
        {
            CPosition3 dir = point - pivot;
            dir *= Quaternion.Euler(angles);
            return dir + pivot;
        }

        public static Vector3 RotateVector(Vector3 vector, Vector3 angles)
        {
            return Quaternion.Euler(angles) * vector;
        }

        /// <summary>
        /// The point is moved so the pivot is the origin, rotated, and moved back. For example,
        /// point (2, 0, 0) with pivot (1, 0, 0) and angles (0, 90, 0): dir (1, 0, 0) becomes (0, 0,
        /// -1), giving (1, 0, -1).
        /// </summary>
        public static Vector3 RotateVectorAroundPivot(Vector3 point, Vector3 pivot, Vector3 angles )
        {
            Vector3 dir = point - pivot;
            dir = Quaternion.Euler(angles) * dir;
            return dir + pivot;
        }

        /// <summary>
        /// The facing is first combined with textureDirection through RotateEDirection, and the yaw
        /// is then picked from that combined direction. The result is computed in Vector3 and cast
        /// back to CPosition3.
        /// </summary>
        public static CPosition3 Rotate2(CPosition3 pPos, SDirectionInfo pDirectionInfo)
        {
            switch (CUtility.RotateEDirection(pDirectionInfo.blockDirection, pDirectionInfo.textureDirection))
            {
                case EDirection.Right:
                    return (CPosition3)(Quaternion.Euler(new Vector3((int)pDirectionInfo.blockRotationX, 90, (int)pDirectionInfo.blockRotationZ)) * pPos.ToVector3());

                case EDirection.Back:
                    return (CPosition3)(Quaternion.Euler(new Vector3((int)pDirectionInfo.blockRotationX, 180, (int)pDirectionInfo.blockRotationZ)) * pPos.ToVector3());

                case EDirection.Left:
                    return (CPosition3)(Quaternion.Euler(new Vector3((int)pDirectionInfo.blockRotationX, 270, (int)pDirectionInfo.blockRotationZ)) * pPos.ToVector3());
                    
                default:
                    // With no X or Z tilt and zero yaw, the position is returned as is, with no
                    // quaternion and no round trip through Vector3.
                    if ((int)pDirectionInfo.blockRotationX == 0 && (int)pDirectionInfo.blockRotationZ == 0)
                    {
                        return pPos;
                    }

                    return (CPosition3)(Quaternion.Euler(new Vector3((int)pDirectionInfo.blockRotationX, 0, (int)pDirectionInfo.blockRotationZ)) * pPos.ToVector3());
            }
        }

        /// <summary>
        /// Unlike Rotate2, only blockDirection picks the yaw here; textureDirection is ignored.
        /// </summary>
        public static Vector3 Rotate(Vector3 pVec, SDirectionInfo pDirectionInfo)
        {
            switch (pDirectionInfo.blockDirection)
            {
                case EDirection.Right:
                    return Quaternion.Euler(new Vector3((int)pDirectionInfo.blockRotationX, 90, (int)pDirectionInfo.blockRotationZ)) * pVec;

                case EDirection.Back:
                    return Quaternion.Euler(new Vector3((int)pDirectionInfo.blockRotationX, 180, (int)pDirectionInfo.blockRotationZ)) * pVec;

                case EDirection.Left:
                    return Quaternion.Euler(new Vector3((int)pDirectionInfo.blockRotationX, 270, (int)pDirectionInfo.blockRotationZ)) * pVec;
                    
                default:
                    if ((int)pDirectionInfo.blockRotationX == 0 && (int)pDirectionInfo.blockRotationZ == 0)
                    {
                        return pVec;
                    }

                    return Quaternion.Euler(new Vector3((int)pDirectionInfo.blockRotationX, 0, (int)pDirectionInfo.blockRotationZ)) * pVec;
            }
        }
        
        /// <summary>
        /// The offset is added after the rotation, so it is never rotated itself. For example,
        /// Right with offset (5, 0, 0) and point (1, 0, 0) gives (0, 0, -1) plus offset, which is
        /// (5, 0, -1).
        /// </summary>
        public static Vector3 RotateWithOffset(Vector3 offSet, float x, float y, float z, SDirectionInfo pDirectionInfo)
        {
            Vector3 pos;
            switch (pDirectionInfo.blockDirection)
            {
                case EDirection.Right:
                    pos = Quaternion.Euler(new Vector3((int)pDirectionInfo.blockRotationX, 90, (int)pDirectionInfo.blockRotationZ)) * new Vector3(x, y, z); 
                    pos.x += offSet.x;
                    pos.y += offSet.y;
                    pos.z += offSet.z;
                    return pos;

                case EDirection.Left:
                    pos = Quaternion.Euler(new Vector3((int)pDirectionInfo.blockRotationX, 270, (int)pDirectionInfo.blockRotationZ)) * new Vector3(x, y, z);
                    pos.x += offSet.x;
                    pos.y += offSet.y;
                    pos.z += offSet.z;
                    return pos;

                case EDirection.Back:
                    pos = Quaternion.Euler(new Vector3((int)pDirectionInfo.blockRotationX, 180, (int)pDirectionInfo.blockRotationZ)) * new Vector3(x, y, z);
                    pos.x += offSet.x;
                    pos.y += offSet.y;
                    pos.z += offSet.z;
                    return pos;

                default:
                    if ((int)pDirectionInfo.blockRotationX == 0 && (int)pDirectionInfo.blockRotationZ == 0)
                    {
                        return new Vector3(x + offSet.x, y + offSet.y, z + offSet.z);
                    }
                    else
                    {
                        pos = Quaternion.Euler(new Vector3((int)pDirectionInfo.blockRotationX, 0,
                                  (int) pDirectionInfo.blockRotationZ))*
                              new Vector3(x, y, z);
                        pos.x += offSet.x;
                        pos.y += offSet.y;
                        pos.z += offSet.z;
                        return pos;
                    }
            }
        }

        /// <summary>
        /// The struct is passed by ref but only read, so the caller's value is unchanged. The
        /// result matches Rotate(new Vector3(x, y, z), info).
        /// </summary>
        public static Vector3 Rotate(float x, float y, float z, ref SDirectionInfo pDirectionInfo)
        {
            switch (pDirectionInfo.blockDirection)
            {
                case EDirection.Right:
                    return Quaternion.Euler(new Vector3((int)pDirectionInfo.blockRotationX, 90, (int)pDirectionInfo.blockRotationZ)) * new Vector3(x, y, z);

                case EDirection.Back:
                    return Quaternion.Euler(new Vector3((int)pDirectionInfo.blockRotationX, 180, (int)pDirectionInfo.blockRotationZ)) * new Vector3(x, y, z);

                case EDirection.Left:
                    return Quaternion.Euler(new Vector3((int)pDirectionInfo.blockRotationX, 270, (int)pDirectionInfo.blockRotationZ)) * new Vector3(x, y, z);

                default:
                    if ((int)pDirectionInfo.blockRotationX == 0 && (int)pDirectionInfo.blockRotationZ == 0)
                    {
                        return new Vector3(x, y, z);
                    }
                    else
                    {
                        return Quaternion.Euler(new Vector3((int)pDirectionInfo.blockRotationX, 0,
                                  (int)pDirectionInfo.blockRotationZ)) *
                              new Vector3(x, y, z);
                    }
            }
        }

        /// <summary>
        /// Only Back and Right facings return the rotated size; every other facing gives zero. For
        /// example, size (1, 1, 2) facing Back with no tilt gives (-1, 1, -2), and facing Right
        /// gives (2, 1, -1).
        /// </summary>
        public static Vector3 InversePosition( Vector3 pSizeVector, SDirectionInfo pDirectionInfo )        
        {
            switch( pDirectionInfo.blockDirection )
            {
                case EDirection.Back:
                case EDirection.Right:
                    return Rotate( pSizeVector, pDirectionInfo );

                default:
                    return CVector3.zero;
            }
        }

        /// <summary>
        /// R90 steps Front to Left to Back to Right to Front, R180 gives the opposite side, and
        /// R270 steps the reverse way. Any angle or direction not listed falls through and returns
        /// pDirection unchanged.
        /// </summary>
        public static EDirection RotateEDirection(EDirection pDirection, ERotation pAngle)
        {
            switch (pAngle)
            {
                case ERotation.R90:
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
                    break;

                case ERotation.R180:
                    switch (pDirection)
                    {
                        case EDirection.Front:
                            return EDirection.Back;

                        case EDirection.Left:
                            return EDirection.Right;

                        case EDirection.Back:
                            return EDirection.Front;

                        case EDirection.Right:
                            return EDirection.Left;
                    }
                    break;

                case ERotation.R270:
                    switch (pDirection)
                    {
                        case EDirection.Front:
                            return EDirection.Right;

                        case EDirection.Left:
                            return EDirection.Front;

                        case EDirection.Back:
                            return EDirection.Left;

                        case EDirection.Right:
                            return EDirection.Back;
                    }
                    break;
            }

            return pDirection;
        }

        /// <summary>
        /// Here the angle is itself a direction: Front means no turn, and Left, Back and Right act
        /// like R90, R180 and R270 in the overload above. For example, Back turned by Left gives
        /// Right.
        /// </summary>
        public static EDirection RotateEDirection(EDirection pDirection, EDirection pAngle)
        {
            switch (pAngle)
            {
                case EDirection.Front:
                    return pDirection;
                case EDirection.Left:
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
                    break;

                case EDirection.Back:
                    switch (pDirection)
                    {
                        case EDirection.Front:
                            return EDirection.Back;

                        case EDirection.Left:
                            return EDirection.Right;

                        case EDirection.Back:
                            return EDirection.Front;

                        case EDirection.Right:
                            return EDirection.Left;
                    }
                    break;

                case EDirection.Right:
                    switch (pDirection)
                    {
                        case EDirection.Front:
                            return EDirection.Right;

                        case EDirection.Left:
                            return EDirection.Front;

                        case EDirection.Back:
                            return EDirection.Left;

                        case EDirection.Right:
                            return EDirection.Back;
                    }
                    break;
            }

            return pDirection;
        }

        /// <summary>
        /// Only the first contact is used. A collision with no contacts makes the contacts[0]
        /// access throw.
        /// </summary>
        public static DamagedObjectInfo GetDamagedObjectInfo(ref Collision pCollision, CWorld pWorld, bool pEnableWarning = true)
        {
            if (pEnableWarning && pCollision.contacts.Length > 1)
            {
                CDebug.LogWarning("Collision has " + pCollision.contacts.Length + " contacts, but only first one is used", pCollision.gameObject);
            }

            ContactPoint contact = pCollision.contacts[0];
            return GetDamagedObjectInfo(contact.point, contact.normal, pCollision.gameObject, pWorld);
        }

        public static DamagedObjectInfo GetDamagedObjectInfo(RaycastHit pHit, CWorld pWorld)
        {
            return GetDamagedObjectInfo(pHit.point, pHit.normal, pHit.transform.gameObject, pWorld);
        }

        /// <summary>
        /// Same result as the overload above; this one only takes the hit by reference.
        /// </summary>
        public static DamagedObjectInfo GetDamagedObjectInfo(ref RaycastHit pHit, CWorld pWorld)
        {
            return GetDamagedObjectInfo(pHit.point, pHit.normal, pHit.transform.gameObject, pWorld);
        }

        /// <summary>
        /// Checks are made in a fixed order: a CPlayerManager, then a CNpcBase, both only on the
        /// hit object itself, and then the world block at the hit point.
        /// </summary>
        private static DamagedObjectInfo GetDamagedObjectInfo(Vector3 pPoint, Vector3 pNormal, GameObject pGameObject, CWorld pWorld)
        {
            CPlayerManager player = pGameObject.GetComponent<CPlayerManager>();

            if (player)
            {
                return new DamagedObjectInfo
                {
                    damageable = player,
                    gameObject = player.gameObject,
                    damageHandler = player.damageHandler,
                };
            }

            CNpcBase npc = pGameObject.GetComponent<CNpcBase>();

            if (npc)
            {
                return new DamagedObjectInfo
                {
                    damageable = npc,
                    gameObject = npc.gameObject,
                    damageHandler = npc.damageHandler,
                };
            }

            // The point is pulled 1/20 unit against the normal before rounding, so a hit on a
            // block face picks the block whose face was struck. For example, a hit at (3.5, 2.2,
            // 7.1) with normal (1, 0, 0) gives 3.45, which rounds to block (3, 2, 7).
            int hitPosX = (int)Math.Round(pPoint.x - pNormal.x / 20f);
            int hitPosY = (int)Math.Round(pPoint.y - pNormal.y / 20f);
            int hitPosZ = (int)Math.Round(pPoint.z - pNormal.z / 20f);

            CBlock block = pWorld.GetBlock(new CPosition3
            {
                x = hitPosX,
                y = hitPosY,
                z = hitPosZ,
            }, true);

            if (block != null)
            {
                return new DamagedObjectInfo
                {
                    damageable = block,
                    gameObject = block.chunk.gameObject,
                    damageHandler = block.DamageHandler,
                };
            }

            return DamagedObjectInfo.none;
        }

        /// <summary>
        /// Returns the centre first, then each square ring in order of distance. Ring i holds 8i
        /// cells, so the array has (2 * range + 1) squared entries. For range 1, the order is the
        /// centre, then (x-1, y-1), (x-1, y+1), (x, y-1), (x, y+1), (x+1, y-1), (x+1, y+1), (x-1,
        /// y) and (x+1, y).
        /// </summary>
        public static CPosition2[] GetNearPositionsToRange(CPosition2 pPos, int pRange)
        {
            if (pRange == 0)
            {
                return new[] { pPos };
            }

            int counter = 0;

            int fullsize = 2 * pRange + 1;

            CPosition2[] positions = new CPosition2[fullsize * fullsize];

            positions[0] = pPos;

            for (int i = 1; i <= pRange; ++i)
            {
                int lowPos = pPos.y - i;
                int highPos = pPos.y + i;
                for (int j = pPos.x - i; j <= pPos.x + i; ++j)
                {
                    // The counter is pre-incremented so that index 0 keeps the centre. For each
                    // ring, the top and bottom rows are filled first, then the side columns
                    // without their corners.
                    positions[++counter] = new CPosition2(j, lowPos);
                    positions[++counter] = new CPosition2(j, highPos);
                }

                int fromSidePos = pPos.x - i;
                int toSidePos = pPos.x + i;
                for (int j = pPos.y - i + 1; j <= pPos.y + i - 1; ++j)
                {
                    positions[++counter] = new CPosition2(fromSidePos, j);
                    positions[++counter] = new CPosition2(toSidePos, j);
                }
            }
            return positions;
        }

        /// <summary>
        /// Keys and values are paired by index and added from last to first. A duplicate or null
        /// key makes Dictionary.Add throw, and a null comparer means the default equality.
        /// </summary>
        public static Dictionary<TKey, TValue> CreateDictionary<TKey, TValue>(TKey[] pKeys, TValue[] pValues, IEqualityComparer<TKey> pEqualityComparer = null)
        {
            if (pKeys.Length != pValues.Length)
            {
                throw new Exception("Key count not equal to value count");
            }

            Dictionary<TKey, TValue> dict = new Dictionary<TKey, TValue>(pEqualityComparer);

            for (int i = pKeys.Length - 1; i >= 0; --i)
            {
                dict.Add(pKeys[i], pValues[i]);
            }

            return dict;
        }

        public static Dictionary<TKey, TValue> CreateDictionary<TKey, TValue>(IList<TKey> pKeys, IList<TValue> pValues, IEqualityComparer<TKey> pEqualityComparer = null)
        {
            if (pKeys.Count != pValues.Count)
            {
                throw new Exception("Key count not equal to value count");
            }

            Dictionary<TKey, TValue> dict = new Dictionary<TKey, TValue>(pEqualityComparer);

            for (int i = pKeys.Count - 1; i >= 0; --i)
            {
                dict.Add(pKeys[i], pValues[i]);
            }

            return dict;
        }

        /// <summary>
        /// Both arrays follow the dictionary's enumeration order, so keys[i] and values[i] always
        /// belong to the same pair.
        /// </summary>
        public static void GetArraysFromDictionary<TKey, TValue>(Dictionary<TKey, TValue> pDict, out TKey[] pKeys, out TValue[] pValues)
        {
            pKeys = new TKey[pDict.Count];
            pValues = new TValue[pDict.Count];

            int i = 0;
            foreach (KeyValuePair<TKey, TValue> pair in pDict)
            {
                pKeys[i] = pair.Key;
                pValues[i++] = pair.Value;
            }
        }

        /// <summary>
        /// Both lists are cleared and then refilled, so they must be non-null and resizable; an
        /// array passed as an IList throws on Clear.
        /// </summary>
        public static void GetListsFromDictionary<TKey, TValue>(Dictionary<TKey, TValue> pDict, ref IList<TKey> pKeys, ref IList<TValue> pValues)
        {
            pKeys.Clear();
            pValues.Clear();

            foreach (KeyValuePair<TKey, TValue> pair in pDict)
            {
                pKeys.Add(pair.Key);
                pValues.Add(pair.Value);
            }
        }

        /// <summary>
        /// Bytes are written least significant first. For example, 0x01020304 gives {04, 03, 02,
        /// 01}, and -1 gives four 0xFF bytes.
        /// </summary>
        public static byte[] IntToByte(int value)
        {
            return new[] { (byte)value, (byte)(value >> 8), (byte)(value >> 16), (byte)(value >> 24) };
        }

        public static byte[] ShortToByte(short value)
        {
            return new[] { (byte)value, (byte)(value >> 8) };
        }

        /// <summary>
        /// Gives the same yaw in degrees that the Rotate helpers use for each facing; any other
        /// direction gives 0.
        /// </summary>
        public static float ConvertDirectionIntoFloat(EDirection pDirection)
        {
            switch (pDirection)
            {
                case EDirection.Left:
                    return 270;
                case EDirection.Back:
                    return 180;
                case EDirection.Right:
                    return 90;
                default:
                    return 0;
            }
        }
        
        /// <summary>
        /// The block's local position plus the chunk position gives the world point. Light is 1.2
        /// minus 0.1 times the smallest CVector3.Distance3D value to any light, clamped at 0. For
        /// example, 5 gives 0.7, and 12 or more gives 0. With no lights the result is 0.
        /// </summary>
        public static float ComputeLight(Vector3 pBlockPos, Vector3 pChunkPos, List<Vector3> pNearLights)
        {
            int count = pNearLights.Count;

            if (count == 0)
            {
                return 0;
            }

            float nearestDistance = float.MaxValue;

            pBlockPos.x += pChunkPos.x;
            pBlockPos.y += pChunkPos.y;
            pBlockPos.z += pChunkPos.z;

            for (int i = pNearLights.Count - 1; i >= 0; --i)
            {
                float dist = CVector3.Distance3D(pNearLights[i], pBlockPos);
                if (dist < nearestDistance)
                {
                    nearestDistance = dist;
                }
            }

            float ret = 1.2f - nearestDistance * 0.1f;
            return ret < 0 ? 0 : ret;
        }

        /// <summary>
        /// Any damage type not listed falls back to the soft destroy sound.
        /// </summary>
        public static EPlayerSound ConvertDamageTypeToSound(EDamageType pDamageType)
        {
            switch (pDamageType)
            {
                case EDamageType.DamageSoft:
                    return EPlayerSound.DestroyBlockSoft;
                case EDamageType.DamageWood:
                    return EPlayerSound.DestroyBlockWood;
                case EDamageType.DamageHard:
                    return EPlayerSound.DestroyBlockHard;
                default:
                    return EPlayerSound.DestroyBlockSoft;
            }
        }
    }
}
