/*
 * Holds all zones by id and the current one.
 */
using System.Collections.Generic;

namespace ZoneSystem.Framework
{
    public class World
    {
        public readonly Dictionary<Zone.ZoneId, Zone> zones = new Dictionary<Zone.ZoneId, Zone>();
        public Zone currentZone;

        /// <summary>
        /// The old zone goes inactive and loses its rift visuals, then the new one turns active and
        /// creates its own. Active objectives then place targets there.
        /// </summary>
        public void ChangeZone(Zone.ZoneId zoneId)
        {
            currentZone.isActive = false;
            currentZone.riftSpawnManager.DestroyVisuals();

            currentZone = zones[zoneId];
            currentZone.isActive = true;
            currentZone.riftSpawnManager.CreateVisuals();

            Hero.questManager.MakeObjectiveTargetsAvailable();
        }
    }
}
