using System;
using System.IO;
using System.Linq;
using Seltalio.data;
using UnityEngine;
using Xunit;
using ZoneSystem.Spawn;
using static Game;
using static ZoneSystem.Framework.Zone.RegionId;
using static ZoneSystem.Framework.Zone.ZoneId;

// Forest: spawnMin 2, spawnMax 4, every 30 s. Desert: spawnMin 1, spawnMax 3.
public class RiftSpawnTests
{
    [Fact]
    public void StartSpawning_opens_rifts_up_to_spawnMax_capped_by_the_points()
    {
        Game.Start(Data(Forest, North, 30, 40, 50, 60, 70), Data(Desert, North, 30, 40));

        Assert.Equal(4, Open(Zone(Forest)).Length);
        Assert.Equal(4, Zone(Forest).riftSpawnManager.totalSpawns);
        Assert.Equal(2, Open(Zone(Desert)).Length);
    }
}
