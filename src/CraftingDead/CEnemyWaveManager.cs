/*
 * Keeps a table of enemy counts per day and uses it to spawn or dismiss enemy NPCs around the
 * player. SpawnEnemies reads the current day from the in-game controller and places that many
 * enemies at one random distance from the player, each in its own random direction on top of the
 * highest block, then makes them follow the player. HideEnemies takes the previous day's count,
 * calms enemies that are following or attacking, and removes up to that many of the rest, farthest
 * from the player first. Both methods return at once when no in-game controller exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SolvoTix;

namespace CraftingDead
{
    public class CEnemyWaveManager
    {
        public float MinDistanceFromPlayer {get; set;}

        /// <summary>
        /// Maps a day number to the enemy count for that day.
        /// </summary>
        private readonly Dictionary<int, int> waves = new Dictionary<int, int> (new IntDictionaryComparer());

        public CEnemyWaveManager ()
        {
        }

        public int GetEnemyCount(int pDay)
        {
            int count;
            // A day with no entry leaves count at 0, so that day spawns nothing and hides nothing.
            waves.TryGetValue(pDay, out count);
            return count;
        }
        
        public void Add(int pDay, int pCount)
        {
            // Dictionary.Add throws if the day already has an entry, so each day can be set only
            // once.
            waves.Add(pDay, pCount);
        }

        public void SpawnEnemies()
        {
            if (CInGameController.IsNull)
                return;
            
            int enemyCount = GetEnemyCount(CInGameController.Instance.dayController.dayCount);

            CDebug.Log("CEnemyWaveManager: generate " + enemyCount + " enemies:");
            if (enemyCount == 0)
                return;

            CWorld world = CInGameController.Instance.world;

            Vector3 playerPosition = CInGameController.Instance.playerTransform.position;
            // One distance is chosen for the whole wave, between MinDistanceFromPlayer and ten
            // times the chunk visibility, so all enemies of a wave stand on the same circle around
            // the player.
            float spawnDistance = Random.Range(MinDistanceFromPlayer, CInGameController.Instance.chunkRecycler.chunksVisibility * 10);

            for (int i = 0; i < enemyCount; ++i)
            {
                // The normalized direction lies on the XZ plane, so with direction (0.6, 0.8) and
                // distance 20 the enemy lands 12 units along x and 16 along z from the player.
                Vector2 direction = Random.insideUnitCircle.normalized;
                Vector3 npcPos = playerPosition;
                npcPos.x += direction.x * spawnDistance;
                npcPos.z += direction.y * spawnDistance;

                var highestBlock = world.GetHighestBlock((int)npcPos.x, (int)npcPos.z);
                if (highestBlock == null)
                {
                    CDebug.LogWarning("CEnemyWaveManager: Position " + npcPos + " is out of world");
                    // Decrementing i retries the same enemy with a new random direction, while the
                    // distance stays the same.
                    --i;
                    continue;
                }

                // One unit above the top block puts the enemy on the surface rather than inside
                // it.
                npcPos.y = highestBlock.globalPosition.y + 1;

                // The cast gives null when the generated NPC is not a CEnemyNpc, and such an NPC
                // is not made to follow.
                CEnemyNpc enemyNpc = CInGameController.Instance.npcManager.GenerateRandomNPC(ENpcCategory.Enemy, npcPos, false, true, true) as CEnemyNpc;
                if (enemyNpc)
                {
                    enemyNpc.StartFollowPlayer();
                }
            }
        }

        public void HideEnemies()
        {
            if (CInGameController.IsNull)
                return;

            // Uses the count of the day before the current one.
            int enemyCount = GetEnemyCount(CInGameController.Instance.dayController.dayCount - 1);

            List<CEnemyNpc> removableEnemies = null;

            var enemies = CInGameController.Instance.npcManager.GetNpcsByType<CEnemyNpc>(true);
            foreach(var enemy in enemies)
            {
                // Enemies that are following or attacking are only calmed in this call, never
                // removed; only enemies in other states can be removed.
                switch(enemy.movingState)
                {
                    case EMovingState.Following:
                    {
                        CDebug.Log("CEnemyWaveManager: stop following player: " + enemy, enemy.gameObject);
                        enemy.StopFollowingPlayer();
                        enemy.LookAtPlayer(true);
                        enemy.SetMovingState(EMovingState.Walking);
                        break;
                    }
                    case EMovingState.Attacking:
                    {
                        CDebug.Log("CEnemyWaveManager: stop attacking: " + enemy, enemy.gameObject);
                        enemy.StopAttacking(true);
                        break;
                    }
                    default:
                    {
                        if (enemyCount > 0)
                        {
                            if (removableEnemies == null)
                                removableEnemies = new List<CEnemyNpc>();
                            
                            removableEnemies.Add(enemy);
                        }
                        break;
                    }
                }
            }

            if (removableEnemies != null)
            {
                // Sorting is by ascending distance, and the loop runs from the end, so the
                // farthest enemies are removed first.
                removableEnemies.Sort(new NearNpcComparer( CInGameController.Instance.playerTransform.position));

                for (int i = removableEnemies.Count - 1; i >= 0; i--)
                {
                    // The post-decrement lets exactly enemyCount enemies through: with a count of
                    // 2 the checks see 2 and 1 and remove two enemies, then see 0 and stop.
                    if (enemyCount-- == 0)
                        break;
                    
                    var enemy = removableEnemies[i];
                    CDebug.Log("CEnemyWaveManager: remove: " + enemy, enemy.gameObject);
                    enemy.Remove();
                }
            }
        }


        class NearNpcComparer : IComparer<CEnemyNpc>
        {
            private Vector3 playerPosition;

            public NearNpcComparer(Vector3 pPlayerPosition)
            {
                playerPosition = pPlayerPosition;
            }

            /// <summary>
            /// Orders two enemies by their Distance2D from the stored player position, nearer
            /// first.
            /// </summary>
            public int Compare(CEnemyNpc x, CEnemyNpc y)
            {
                float distanceX = CVector3.Distance2D(x.transform.position, playerPosition);
                float distanceY = CVector3.Distance2D(y.transform.position,playerPosition);
                
                return distanceX.CompareTo(distanceY);
            }
        }

    }
}
