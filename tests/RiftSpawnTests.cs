/*
 * Checks the rift spawner that each zone runs after Game.Start: how many rifts open, which points
 * it skips, timed spawning, refills after a despawn, a missing asset, where rift objects appear
 * and what a tap does. Time is advanced by setting Time.unscaledDeltaTime and sending Update to
 * the persistent root.
 */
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

        // Forest has five points and opens 4, its spawnMax, while Desert's spawnMax of 3 is capped
        // by its two points.
        Assert.Equal(4, Open(Zone(Forest)).Length);
        Assert.Equal(4, Zone(Forest).riftSpawnManager.totalSpawns);
        Assert.Equal(2, Open(Zone(Desert)).Length);
    }

    [Fact]
    public void StartSpawning_skips_points_near_the_hero_or_not_clear_and_every_point_while_locked()
    {
        Game.Start(Data(Forest, North, 10, 30, 40), Data(Desert, North, 30));
        var forest = Zone(Forest);
        // Forest10 is within 20 units of the hero, so only 30 and 40 open.
        Assert.Equal(new[] { "Forest30", "Forest40" }, Open(forest).Select(p => p.id).OrderBy(id => id));

        forest.enemySpawnManager.spawnPoints.Add(new SpawnPoint { inUse = true, spawnPosition = new Vector3(42, 0, 0) });
        forest.riftSpawnManager.ResetSimulation();
        // An enemy in use at 42, 2 units from Forest40, blocks that point, while Forest30, 12
        // units away, still opens.
        Assert.Equal(new[] { "Forest30" }, Open(forest).Select(p => p.id));

        FeatureUnlockSystem.SetGameFeatureUnlocked(RiftFeature, false);
        forest.riftSpawnManager.ResetSimulation();
        Assert.Empty(Open(forest));
    }

    [Fact]
    public void Each_spawn_interval_opens_one_more_rift()
    {
        Game.Start(Data(Forest, North, 10, 15, 30, 40), Data(Desert, North, 30));
        Assert.Equal(2, Open(Zone(Forest)).Length);
        // Moving the hero to -100 makes the near points at 10 and 15 eligible.
        Hero.ingameModel.transform.localPosition = new Vector3(-100, 0, 0);

        Time.unscaledDeltaTime = 10;
        GameController.persistentRoot.SendMessage("Update");
        GameController.persistentRoot.SendMessage("Update");
        // Two 10 s updates reach 20 s, short of Forest's 30 s interval, and the third reaches it;
        // this relies on Time.timeScale being 1, which the other tests leave it at.
        Assert.Equal(2, Open(Zone(Forest)).Length);
        GameController.persistentRoot.SendMessage("Update");
        Assert.Equal(3, Open(Zone(Forest)).Length);
    }

    [Fact]
    public void A_despawn_below_spawnMin_refills_until_spawning_stops_but_not_a_point_being_replaced()
    {
        Game.Start(Data(Forest, North, 30, 40), Data(Desert, North, 30));
        var manager = Zone(Forest).riftSpawnManager;
        var point = manager.GetSpawnPoints()[0];
        var closed = point.rift;

        Tap(closed);

        // Closing one of Forest's two rifts drops below spawnMin 2, so the point is refilled at
        // once with a new visible rift and totalSpawns stays 2.
        Assert.True(point.inUse);
        Assert.NotSame(closed, point.rift);
        Assert.True(point.rift.hasVisual);
        Assert.Equal(2, manager.totalSpawns);

        manager.OpenAllRifts(new Rift { demonAmount = 7 });
        Assert.All(Open(Zone(Forest)), p => Assert.Equal(7, p.rift.demonAmount));
        // OpenAllRifts replaces every open rift, and the replaced rifts' despawns do not refill,
        // so the total stays 2.
        Assert.Equal(2, manager.totalSpawns);

        manager.StopSpawning();
        Assert.Empty(Open(Zone(Forest)));
        // After StopSpawning nothing refills, so every point is freed and the count falls to 0.
        Assert.Equal(0, manager.totalSpawns);
    }

    [Fact]
    public void A_zone_without_its_asset_logs_an_error_and_spawns_nothing()
    {
        var errors = new StringWriter();
        var console = Console.Error;
        // Debug.LogError writes to Console.Error, so the error is captured here, and the finally
        // block restores the writer for later tests.
        Console.SetError(errors);
        try
        {
            // A null asset is stored under the Desert path, so Resources.Load returns null for it.
            Game.Start(Data(Forest, North, 30), null);
        }
        finally
        {
            Console.SetError(console);
        }

        Assert.Contains("LevelSpawnData/Desert/Desert_riftSpawns", errors.ToString());
        Assert.Empty(Zone(Desert).riftSpawnManager.GetSpawnPoints());
        Assert.Equal(0, Zone(Desert).riftSpawnManager.totalSpawns);
    }

    [Fact]
    public void A_rift_takes_its_point_and_shows_under_the_root_only_while_its_zone_is_active()
    {
        var forestData = Data(Forest, North, 30);
        forestData.spawnPoints[0].tribe = EnemyData.Tribe.Orcs;
        forestData.spawnPoints[0].shouldSpawnShardKeepers = true;
        forestData.spawnPoints[0].spawnRotation = new Quaternion { y = 1 };
        Game.Start(forestData, Data(Desert, South, 50));
        var point = Open(Zone(Forest)).Single();
        var rift = point.rift;
        var desertRift = Open(Zone(Desert)).Single().rift;

        Assert.Equal(new object[] { point.location, EnemyData.Tribe.Orcs, true }, new object[] { rift.location, rift.tribe, rift.shouldSpawnShardKeepers });
        Assert.Same(RiftSpawnManager.riftSpawnPointRoot, rift.riftGameObject.transform.parent);
        Assert.Equal(point.spawnPosition, rift.riftGameObject.transform.localPosition);
        Assert.Equal(point.spawnRotation, rift.riftGameObject.transform.localRotation);
        // Forest is the active zone after Start, so the Desert rift holds its point but shows no
        // game object yet.
        Assert.False(desertRift.hasVisual);

        rift.SetCorruption(true);
        Assert.True(rift.controller.corruptionVisible);
        rift.SetCorruption(false);
        Assert.False(rift.controller.corruptionVisible);
        // Corruption set while the Desert rift has no visual is kept and shows once its zone
        // becomes active.
        desertRift.SetCorruption(true);

        GameController.world.ChangeZone(Desert);
        // This uses ==, so a destroyed game object counts as null under UnityEngine.Object's
        // comparison.
        Assert.True(rift.riftGameObject == null);
        Assert.Same(RiftSpawnManager.riftSpawnPointRoot, desertRift.riftGameObject.transform.parent);
        Assert.True(desertRift.controller.corruptionVisible);
    }

    [Fact]
    public void Tapping_a_rift_finishes_it_frees_its_point_and_fires_a_close_event()
    {
        Game.Start(Data(Forest, North, 30, 40, 50, 60, 70), Data(Desert, North, 30));
        var point = Open(Zone(Forest))[0];
        var rift = point.rift;
        SpawnPoint despawned = null;
        point.onDespawn += p => despawned = p;
        var objective = Objective(RiftQuestEventArgs.RiftQuestEventAction.Close, 1, new Rift { location = point.location });
        Hero.questManager.StartObjective(objective);

        Tap(rift);

        Assert.True(rift.finished);
        Assert.False(point.inUse);
        Assert.Same(point, despawned);
        // Five points with spawnMax 4 leave 4 open, and the tap leaves 3, still above spawnMin 2,
        // so nothing refills.
        Assert.Equal(3, Zone(Forest).riftSpawnManager.totalSpawns);
        // The objective's rift has the tapped point's location, so the close event counts toward
        // it.
        Assert.Equal(1, objective.currentTargetCount);
    }
}
