/*
 * A spawn location with its transform values and in-use flag; owners react through onSpawn and
 * onDespawn, which are not serialized.
 */
using System;
using Seltalio.Common.Extensions;
using Seltalio.data;
using UnityEngine;

namespace ZoneSystem.Spawn
{
    [Serializable]
    public class SpawnPoint
    {
        public string id;
        public Location location;
        public EnemyData.Tribe tribe;
        public bool inUse;
        public Vector3 spawnPosition;
        public Quaternion spawnRotation = Quaternion.identity;
        public Vector3 spawnScale = new Vector3(1, 1, 1);

        [NonSerialized]
        public Action<SpawnPoint> onSpawn;

        [NonSerialized]
        public Action<SpawnPoint> onDespawn;

        public virtual void Despawn()
        {
            // inUse is cleared before onDespawn runs, so handlers already see the point free; a
            // second Despawn fires onDespawn again.
            inUse = false;
            onDespawn.SafeInvoke(this);
        }

        public virtual void CreateVisual()
        {
        }

        public virtual void DestroyVisual()
        {
        }
    }
}
