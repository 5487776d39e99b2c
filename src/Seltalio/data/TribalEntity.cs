/*
 * Base for world entities with a location, tribe and corruption state; subclasses create and
 * destroy the visuals. Two entities are equal when runtime type, location, tribe and corruption
 * all match, so an entity built separately matches a spawned one with the same values.
 */
using System;
using ZoneSystem.Spawn;

namespace Seltalio.data
{
    [Serializable]
    public abstract class TribalEntity
    {
        public Location location;
        public EnemyData.Tribe tribe;
        public CorruptionState corruptionState;

        /// <summary>
        /// Runtime-only links, left out of serialization.
        /// </summary>
        [NonSerialized]
        public SpawnPoint spawnPoint;

        [NonSerialized]
        public Action onRemoveMapPoi;

        [NonSerialized]
        private bool _hasVisual;

        public bool isCorrupted
        {
            get { return corruptionState == CorruptionState.Corrupted; }
        }

        public bool hasVisual
        {
            get { return _hasVisual; }
            protected set { _hasVisual = value; }
        }

        public virtual void SetCorruption(bool enabled)
        {
            // Corruption is part of equality and the hash, so changing it while the entity is a
            // dictionary key or set member leaves it unfindable.
            corruptionState = enabled ? CorruptionState.Corrupted : CorruptionState.Normal;
        }

        public abstract void CreateVisual();

        public abstract void DestroyVisual();

        public override bool Equals(object obj)
        {
            var other = obj as TribalEntity;
            return other != null && other.GetType() == GetType() && Equals(location, other.location)
                && tribe == other.tribe && corruptionState == other.corruptionState;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(GetType(), location, tribe, corruptionState);
        }
    }
}
