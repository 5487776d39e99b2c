/*
 * Position in the world by zone, region and spawn point id, compared by value; DungeonLocation
 * adds a size.
 */
using System;
using ZoneSystem.Framework;

namespace Seltalio.data
{
    [Serializable]
    public class Location
    {
        public Zone.ZoneId zoneId;
        public Zone.RegionId regionId;
        public string spawnPointId;

        public override bool Equals(object obj)
        {
            // Runtime type is ignored, so a DungeonLocation equals a plain Location with the same
            // three fields, whatever its size.
            var other = obj as Location;
            return other != null && zoneId == other.zoneId && regionId == other.regionId && spawnPointId == other.spawnPointId;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(zoneId, regionId, spawnPointId);
        }
    }

    [Serializable]
    public class DungeonLocation : Location
    {
        public DungeonData.DungeonSize dungeonSize;
    }
}
