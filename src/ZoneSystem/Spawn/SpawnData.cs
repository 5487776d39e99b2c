/*
 * Fixed rift spawn settings per zone: an interval and a minimum and maximum count, e.g. Forest
 * with interval 30 and 2 to 4 rifts.
 */
using System.Collections.Generic;
using ZoneSystem.Framework;

namespace ZoneSystem.Spawn
{
    public static class SpawnData
    {
        public class SpawnInfo
        {
            public float spawnInterval;
            public int spawnMin;
            public int spawnMax;
        }

        public class ZoneInfo
        {
            public SpawnInfo riftsInfo;
        }

        private static readonly Dictionary<Zone.ZoneId, ZoneInfo> _zoneInfos = new Dictionary<Zone.ZoneId, ZoneInfo>
        {
            { Zone.ZoneId.Forest, new ZoneInfo { riftsInfo = new SpawnInfo { spawnInterval = 30, spawnMin = 2, spawnMax = 4 } } },
            { Zone.ZoneId.Desert, new ZoneInfo { riftsInfo = new SpawnInfo { spawnInterval = 60, spawnMin = 1, spawnMax = 3 } } },
        };

        public static ZoneInfo GetZoneInfo(Zone.ZoneId zoneId)
        {
            ZoneInfo zoneInfo;
            // Zones without an entry, such as Anywhere, return null, so callers check before
            // reading riftsInfo.
            return _zoneInfos.TryGetValue(zoneId, out zoneInfo) ? zoneInfo : null;
        }
    }
}
