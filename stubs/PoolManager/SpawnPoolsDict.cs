// Stand-in for PoolManager's pool registry (PathologicalGames.SpawnPoolsDict): a working replacement.
// Every SpawnPool registers itself on Awake and leaves on destroy; a pool's key is its poolName, or its GameObject's
// name while poolName is empty.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPoolsDict
    {
        private readonly List<SpawnPool> pools = new List<SpawnPool>();

        internal SpawnPoolsDict()
        {
            EngineHost.AddResetHook(pools.Clear);
        }

        public SpawnPool this[string key]
        {
            get
            {
                foreach (SpawnPool pool in pools)
                {
                    if (pool != null && pool.Key == key)
                    {
                        return pool;
                    }
                }
                throw new KeyNotFoundException("No SpawnPool named '" + key + "'.");
            }
        }

        /// <summary>Host: a new GameObject named poolName with a SpawnPool of that name.</summary>
        public SpawnPool Create(string poolName)
        {
            GameObject owner = new GameObject(poolName);
            SpawnPool pool = owner.AddComponent<SpawnPool>();
            pool.poolName = poolName;
            return pool;
        }

        internal void Add(SpawnPool pool)
        {
            pools.Add(pool);
        }

        internal void Remove(SpawnPool pool)
        {
            pools.Remove(pool);
        }
    }
}
