/*
 * Base for spawn managers over a list of spawn points. StartSpawning sets spawningState and
 * creates a first spawn. StopSpawning clears it and despawns every point, and ResetSimulation runs
 * the two in that order. The base spawn and visual methods only raise onUpdatedPresentation;
 * subclasses do the real spawning.
 */
using System;
using System.Collections.Generic;
using Seltalio.Common.Extensions;
using Seltalio.Common.Timer;
using ZoneSystem.Framework;

namespace ZoneSystem.Spawn
{
    public abstract class SpawnManagerGeneric<T> where T : SpawnPoint
    {
        public List<T> spawnPoints = new List<T>();
        public SpawnData.SpawnInfo spawnInfo;
        public Timer spawnTimer;
        public bool spawningState;
        public int totalSpawns;
        public bool oneShotSpawn;
        public Area area;
        public Action onUpdatedPresentation;

        protected bool _isDungeon;
        protected Zone.ZoneId _zoneId;

        public List<T> GetSpawnPoints()
        {
            // The live list, not a copy, so Area's range checks see later changes.
            return spawnPoints;
        }

        public virtual void CreateSpawn(bool singleSpawn)
        {
            onUpdatedPresentation.SafeInvoke();
        }

        public virtual void StartSpawning()
        {
            spawningState = true;
            CreateSpawn(false);
        }

        public virtual void StopSpawning()
        {
            spawningState = false;
            RemoveAllSpawns();
        }

        public virtual void ResetSimulation()
        {
            StopSpawning();
            StartSpawning();
        }

        public virtual void RemoveAllSpawns()
        {
            // Every point is despawned, in use or not, so onDespawn fires for idle points too;
            // totalSpawns then restarts at zero.
            foreach (var spawnPoint in spawnPoints)
            {
                spawnPoint.Despawn();
            }

            totalSpawns = 0;
        }

        public virtual void CreateVisuals()
        {
            onUpdatedPresentation.SafeInvoke();
        }

        public virtual void DestroyVisuals()
        {
            onUpdatedPresentation.SafeInvoke();
        }
    }
}
