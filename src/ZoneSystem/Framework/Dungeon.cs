/*
 * A dungeon area built from an entrance location: it keeps the entrance's zone, region and spawn
 * point id, and passes the id and zone to its rift manager.
 */
using Seltalio.data;
using ZoneSystem.Spawn;

namespace ZoneSystem.Framework
{
    public class Dungeon : Area
    {
        public readonly Zone.ZoneId zoneId;
        public readonly Zone.RegionId regionId;
        public readonly string dungeonId;

        // A dungeon opens its rifts once, with no timer.
        public Dungeon(DungeonLocation entrance)
            : base(new RiftSpawnManager(entrance.spawnPointId, entrance.zoneId, true) { oneShotSpawn = true })
        {
            zoneId = entrance.zoneId;
            regionId = entrance.regionId;
            dungeonId = entrance.spawnPointId;
        }
    }
}
