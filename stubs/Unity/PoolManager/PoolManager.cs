// Stand-in for PoolManager (PathologicalGames): named SpawnPools that reuse despawned instances.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		/// <summary>
		/// This is a plain Dictionary, while PoolManager keeps its pools in a dictionary type of
		/// its own.
		/// </summary>
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	// Put on a GameObject; registers under poolName (or the object's name) when it wakes.
	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
		readonly List<Transform> despawned = new List<Transform>();

		void Awake()
		{
			if (string.IsNullOrEmpty(poolName)) poolName = name.Replace("Pool", "");
			PoolManager.Pools[poolName] = this;
		}
		void OnDestroy() { if (PoolManager.Pools.TryGetValue(poolName, out SpawnPool p) && p == this) PoolManager.Pools.Remove(poolName); }

		public Transform Spawn(Transform prefab)
		{
			despawned.RemoveAll(t => t == null);
			Transform inst = despawned.Find(t => prefabOf[t] == prefab);
			if (inst != null) despawned.Remove(inst);
			else { inst = Instantiate(prefab, transform); prefabOf[inst] = prefab; }
			inst.parent = transform;
			inst.gameObject.SetActive(true);
			return inst;
		}

		public void Despawn(Transform instance, Transform parent)
		{
			if (!prefabOf.ContainsKey(instance)) { Debug.LogError($"SpawnPool {poolName}: {instance.name} was not spawned here"); return; }
			instance.gameObject.SetActive(false);
			instance.parent = parent;
			if (!despawned.Contains(instance)) despawned.Add(instance);
		}
	}
}
