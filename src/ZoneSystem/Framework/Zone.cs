/*
 * A world zone with its own rift manager and dungeon entrances; isActive marks the zone the hero
 * is in, and currentDungeon the dungeon entered there, if any.
 */
using Seltalio.data;
using ZoneSystem.Spawn;

namespace ZoneSystem.Framework
{
    public class Zone : Area
    {
        public enum ZoneId
        {
            Anywhere,
            Forest,
            Desert,
        }

        public enum RegionId
        {
            Anywhere,
            North,
            South,
        }

        public readonly ZoneId zoneId;
        public readonly DungeonSpawnManager dungeonSpawnManager;
        public bool isActive;
        public Dungeon currentDungeon;

        public Zone(string areaName, ZoneId zoneId) : base(new RiftSpawnManager(areaName, zoneId))
        {
            this.zoneId = zoneId;
            dungeonSpawnManager = new DungeonSpawnManager(this);
        }

        public void EnterDungeon(string dungeonId)
        {
            // Throws KeyNotFoundException unless that entrance is open; the dungeon's rifts spawn
            // before active objectives are asked to place targets.
            currentDungeon = dungeonSpawnManager.openEntrances[dungeonId];
            currentDungeon.riftSpawnManager.StartSpawning();
            Hero.questManager.MakeObjectiveTargetsAvailable();
        }

        public void LeaveDungeon()
        {
            // Spawning stops before the reference is cleared; afterward Hero.isInsideDungeon reads
            // false.
            currentDungeon.riftSpawnManager.StopSpawning();
            currentDungeon = null;
        }
    }
}
