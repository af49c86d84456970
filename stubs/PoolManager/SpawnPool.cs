// Stand-in for PoolManager's pool (PathologicalGames.SpawnPool): a working replacement.
// Spawn(name) reuses a despawned instance of the prefab with that name, or instantiates the prefab; either way the
// instance is active and a child of the pool. Despawn deactivates an instance and puts it under the given parent;
// DespawnAll does so for every spawned instance, under the pool. Instances destroyed elsewhere are forgotten.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        /// <summary>The pool's key in PoolManager.Pools; the GameObject's name while empty.</summary>
        public string poolName = string.Empty;

        private List<Transform> prefabs = new List<Transform>();
        // For each instance, the prefab it came from.
        private List<Transform> instances = new List<Transform>();
        private List<Transform> instancePrefabs = new List<Transform>();
        private List<Transform> spawned = new List<Transform>();

        internal string Key
        {
            get { return string.IsNullOrEmpty(poolName) ? gameObject.name : poolName; }
        }

        /// <summary>Host: adds a prefab that Spawn finds by its name.</summary>
        public void AddPrefab(Transform prefab)
        {
            prefabs.Add(prefab);
        }

        public Transform Spawn(string prefabName)
        {
            Forget();
            Transform prefab = null;
            foreach (Transform candidate in prefabs)
            {
                if (candidate != null && candidate.name == prefabName)
                {
                    prefab = candidate;
                    break;
                }
            }
            if (prefab == null)
            {
                Debug.LogError("SpawnPool " + Key + ": no prefab named '" + prefabName + "'.");
                return null;
            }
            Transform instance = null;
            for (int i = 0; i < instances.Count; i++)
            {
                if (instancePrefabs[i] == prefab && !spawned.Contains(instances[i]))
                {
                    instance = instances[i];
                    break;
                }
            }
            if (instance == null)
            {
                instance = Instantiate(prefab);
                instances.Add(instance);
                instancePrefabs.Add(prefab);
            }
            instance.parent = transform;
            instance.gameObject.SetActive(true);
            spawned.Add(instance);
            return instance;
        }

        public void Despawn(Transform instance, Transform parent)
        {
            if (!spawned.Remove(instance))
            {
                return;
            }
            instance.gameObject.SetActive(false);
            instance.parent = parent;
        }

        public void DespawnAll()
        {
            Forget();
            foreach (Transform instance in spawned.ToArray())
            {
                Despawn(instance, transform);
            }
        }

        private void Awake()
        {
            PoolManager.Pools.Add(this);
        }

        private void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        // Drops instances that were destroyed elsewhere.
        private void Forget()
        {
            for (int i = instances.Count - 1; i >= 0; i--)
            {
                if (instances[i] == null)
                {
                    instances.RemoveAt(i);
                    instancePrefabs.RemoveAt(i);
                }
            }
            spawned.RemoveAll(t => t == null);
        }
    }
}
