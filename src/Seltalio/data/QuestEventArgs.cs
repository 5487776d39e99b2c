/*
 * Base for events that objectives react to. Objectives match incoming events against their own
 * args with CompareTo. Each args object remembers its targets' spawn points so they can be
 * despawned when the objective ends.
 */
using System;
using System.Collections.Generic;
using ZoneSystem.Spawn;

namespace Seltalio.data
{
    [Serializable]
    public abstract class QuestEventArgs
    {
        /// <summary>
        /// How many matches this args takes before an objective without random targets drops it.
        /// </summary>
        public int eventFireCount = 1;

        [NonSerialized]
        private List<SpawnPoint> _targetSpawnPoints = new List<SpawnPoint>();

        public abstract Location questEventLocation { get; }

        public abstract string eventAction { get; }

        public abstract bool isCorrupted { get; }

        public int CompareTo(QuestEventArgs other)
        {
            return CompareToValues(other);
        }

        protected virtual int CompareToValues(QuestEventArgs other)
        {
            // 0 means a match: same runtime type and eventAction; anything else, null included,
            // gives -1, and location is not compared at this level.
            return other != null && other.GetType() == GetType() && other.eventAction == eventAction ? 0 : -1;
        }

        public void RegisterTargetSpawnPoint(SpawnPoint spawnPoint)
        {
            if (!_targetSpawnPoints.Contains(spawnPoint))
            {
                _targetSpawnPoints.Add(spawnPoint);
            }
        }

        protected virtual void DespawnTarget(SpawnPoint spawnPoint)
        {
            _targetSpawnPoints.Remove(spawnPoint);
        }

        public void DespawnTargets()
        {
            // A copy is walked because DespawnTarget removes from the list; the base version only
            // forgets each point.
            foreach (var spawnPoint in _targetSpawnPoints.ToArray())
            {
                DespawnTarget(spawnPoint);
            }
        }
    }
}
