/*
 * Tracks one zone's open dungeon entrances, each keyed by entrance spawn point id and mapped to
 * its dungeon.
 */
using System.Collections.Generic;
using Seltalio.data;
using ZoneSystem.Framework;

namespace ZoneSystem.Spawn
{
    public class DungeonSpawnManager
    {
        private readonly Zone _zone;

        public readonly Dictionary<string, Dungeon> openEntrances = new Dictionary<string, Dungeon>();

        public DungeonSpawnManager(Zone zone)
        {
            _zone = zone;
        }

        public void OpenEntranceForObjective(DungeonLocation location, EnemyData.Tribe tribe, CorruptionState corruptionState, QuestEventArgs questEventArgs)
        {
            // Entrances of other zones are ignored, and an id already open keeps its dungeon;
            // tribe, corruption and quest args do not shape the dungeon here.
            if (location.zoneId == _zone.zoneId && !openEntrances.ContainsKey(location.spawnPointId))
            {
                openEntrances[location.spawnPointId] = new Dungeon(location);
            }
        }
    }
}
