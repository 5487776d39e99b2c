/*
 * Base for a place with its own rift and enemy spawn managers, both linked back to it by the
 * constructor; spawn checks and clearing consider in-use points of the other manager within a
 * radius.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZoneSystem.Spawn;

namespace ZoneSystem.Framework
{
    public abstract class Area
    {
        public const float clearanceRadius = 5f;

        public readonly RiftSpawnManager riftSpawnManager;
        public readonly EnemySpawnManager enemySpawnManager;

        protected Area(RiftSpawnManager riftSpawnManager)
        {
            this.riftSpawnManager = riftSpawnManager;
            riftSpawnManager.area = this;
            enemySpawnManager = new EnemySpawnManager { area = this };
        }

        public bool IsSpawnPositionClear(SpawnPoint spawnPoint)
        {
            // Clear means no in-use point of another manager lies within 5 units.
            return !UsedSpawnPointsInRange(spawnPoint, clearanceRadius, null).Any();
        }

        public void ClearRangeForSpawn(SpawnPoint spawnPoint, float? radius, List<Type> managerTypes)
        {
            // ToList snapshots the points first, since Despawn changes inUse, which the lazy query
            // filters on. A null radius means 5, and null managerTypes means both managers.
            foreach (var usedSpawnPoint in UsedSpawnPointsInRange(spawnPoint, radius ?? clearanceRadius, managerTypes).ToList())
            {
                usedSpawnPoint.Despawn();
            }
        }

        // In-use points of the other managers (of the given types, when any) within radius of the point.
        private IEnumerable<SpawnPoint> UsedSpawnPointsInRange(SpawnPoint spawnPoint, float radius, List<Type> managerTypes)
        {
            var managers = new Dictionary<Type, IEnumerable<SpawnPoint>>
            {
                { riftSpawnManager.GetType(), riftSpawnManager.GetSpawnPoints() },
                { enemySpawnManager.GetType(), enemySpawnManager.GetSpawnPoints() },
            };

            return managers
                .Where(manager => (managerTypes == null || managerTypes.Contains(manager.Key)) && !manager.Value.Contains(spawnPoint))
                .SelectMany(manager => manager.Value)
                .Where(point => point.inUse && Vector3.SqrMagnitude(point.spawnPosition - spawnPoint.spawnPosition) <= radius * radius);
        }
    }
}
