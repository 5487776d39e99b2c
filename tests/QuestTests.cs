/*
 * Checks how rift quest objectives place, count and release rifts in a game that Game.Start
 * rebuilds for each test. An objective is started through Hero.questManager. Its rifts are then
 * found as open points whose rift Equals the config, and the objective is advanced by tapping
 * those rifts. The assertions cover placement by region, distance and enemies, the Anywhere zone,
 * progress and notifications, fixed targets with corruption, dungeon objectives and translated
 * titles.
 */
using System.Linq;
using Seltalio.Controllers;
using Seltalio.data;
using UnityEngine;
using Xunit;
using ZoneSystem.Framework;
using ZoneSystem.Spawn;
using static Game;
using static Seltalio.data.RiftQuestEventArgs.RiftQuestEventAction;
using static ZoneSystem.Framework.Zone.RegionId;
using static ZoneSystem.Framework.Zone.ZoneId;

public class QuestTests
{
    /// <summary>
    /// Placed rifts are separate objects from the config (the == check below fails on them), so
    /// they are matched with Equals.
    /// </summary>
    private static RiftSpawnPoint[] Holding(Area area, Rift config)
    {
        return Open(area).Where(p => p.rift.Equals(config)).ToArray();
    }

    [Fact]
    public void A_close_objective_is_not_available_while_the_rift_feature_is_locked()
    {
        // The last argument locks the rift feature, which keeps the objective inactive and also
        // stops Forest's ordinary spawning.
        Game.Start(Data(Forest, North, 30, 40), Data(Desert, North, 30), false);
        var objective = Objective(Close, 1, new Rift { location = new Location { zoneId = Forest } });

        Hero.questManager.StartObjective(objective);

        Assert.False(objective.active);
        Assert.Empty(Open(Zone(Forest)));
    }

    [Fact]
    public void A_close_objective_places_its_rifts_in_its_region_away_from_the_hero_clearing_enemies()
    {
        // North has 10, 30 and 40, and South has 50 and 60; 10 is within 20 units of the hero and
        // South is the wrong region, so the two targets go to 30 and 40, and the enemy at 32 is
        // cleared.
        var forestData = Data(Forest, North, 10, 30, 40);
        forestData.spawnPoints.AddRange(Data(Forest, South, 50, 60).spawnPoints);
        Game.Start(forestData, Data(Desert, North, 30));
        var enemy = new SpawnPoint { inUse = true, spawnPosition = new Vector3(32, 0, 0) };
        Zone(Forest).enemySpawnManager.spawnPoints.Add(enemy);
        var config = new Rift { location = new Location { zoneId = Forest, regionId = North }, demonAmount = 7 };

        Hero.questManager.StartObjective(Objective(Close, 2, config));

        var holding = Holding(Zone(Forest), config);
        Assert.Equal(new[] { "Forest30", "Forest40" }, holding.Select(p => p.id).OrderBy(id => id));
        Assert.All(holding, p => Assert.Equal(7, p.rift.demonAmount));
        Assert.DoesNotContain(holding, p => p.rift == config);
        Assert.False(enemy.inUse);
    }

    [Fact]
    public void A_close_objective_anywhere_places_at_its_spawn_point_in_any_zone_replacing_a_rift_there()
    {
        Game.Start(Data(Forest, North, 30, 40), Data(Desert, North, 30, 40));
        // Desert's two points are both open after Start, so Desert40 already holds an ordinary
        // rift that the quest rift takes over.
        var config = new Rift { location = new Location { zoneId = ZoneSystem.Framework.Zone.ZoneId.Anywhere, spawnPointId = "Desert40" } };

        Hero.questManager.StartObjective(Objective(Close, 1, config));

        Assert.Empty(Holding(Zone(Forest), config));
        Assert.Equal("Desert40", Holding(Zone(Desert), config).Single().id);

        // Forest is at its spawnMin, so the replaced rift's despawn must not refill this point.
        var forestConfig = new Rift { location = new Location { zoneId = Forest, spawnPointId = "Forest40" } };
        Hero.questManager.StartObjective(Objective(Close, 1, forestConfig));
        Assert.Equal("Forest40", Holding(Zone(Forest), forestConfig).Single().id);
    }

    [Fact]
    public void Closing_counts_quest_rifts_only_notifies_refills_targets_and_completes()
    {
        // Forest's spawnMax of 4 opens all four points, and targetCount 3 puts the quest rift on
        // three of them, leaving one ordinary rift.
        Game.Start(Data(Forest, North, 30, 40, 50, 60), Data(Desert, North, 30));
        var forest = Zone(Forest);
        var config = new Rift { location = new Location { zoneId = Forest } };
        var objective = Objective(Close, 3, config);
        Hero.questManager.StartObjective(objective);
        Assert.Equal(3, Holding(forest, config).Length);

        // Closing the ordinary rift leaves the count at 0, and the despawn below, without a tap,
        // adds nothing either.
        Tap(Open(forest).Single(p => !p.rift.Equals(config)).rift);
        Assert.Equal(0, objective.currentTargetCount);

        Holding(forest, config)[0].Despawn();
        Tap(Holding(forest, config)[0].rift);
        Assert.Equal(1, objective.currentTargetCount);
        // After the first counted close, two points hold the quest rift, matching the two closes
        // still needed.
        Assert.Equal(2, Holding(forest, config).Length);
        Assert.Equal("Close the rifts (1/3)", UIController.instance.notifications.Last());

        Tap(Holding(forest, config)[0].rift);
        Tap(Holding(forest, config)[0].rift);
        Assert.True(objective.completed);
        Assert.False(objective.active);
        objective.MakeObjectiveTargetsAvailable();
        Assert.Empty(Holding(forest, config));
        // Only the three counted closes notified, and a completed objective places no further
        // targets.
        Assert.Equal(3, UIController.instance.notifications.Count);
    }

    [Fact]
    public void Fixed_targets_place_per_event_arg_and_release_their_corruption_when_the_objective_ends()
    {
        Game.Start(Data(Forest, North, 30, 40, 50), Data(Desert, North, 30));
        var first = new Rift { location = new Location { zoneId = Forest, spawnPointId = "Forest30" }, corruptionState = CorruptionState.Corrupted };
        var second = new Rift { location = new Location { zoneId = Forest, spawnPointId = "Forest40" }, corruptionState = CorruptionState.Corrupted };
        var objective = Objective(Close, 1, first, second);
        // Fixed targets put one rift for each event arg at that arg's own spawn point instead of
        // choosing points at random.
        objective.hasRandomTargets = false;

        Hero.questManager.StartObjective(objective);
        var left = Holding(Zone(Forest), second).Single().rift;
        Assert.True(left.controller.corruptionVisible);
        Tap(Holding(Zone(Forest), first).Single().rift);

        Assert.True(objective.completed);
        // With targetCount 1 the first tap completes the objective, and the rift left at Forest40
        // then loses its corruption and the visible effect.
        Assert.False(left.isCorrupted);
        Assert.False(left.controller.corruptionVisible);
    }

    [Fact]
    public void A_clear_objective_opens_its_dungeon_and_counts_its_rifts_inside()
    {
        Game.Start(Data(Forest, North, 30), Data(Desert, North, 30));
        // The dungeon's rift points come from this extra asset, so its two points, not targetCount
        // 1, set the total of 2 asserted below.
        Resources.assets["LevelSpawnData/Dungeons/Crypt_riftSpawns"] = Data(Forest, North, 30, 40);
        var location = new DungeonLocation { zoneId = Forest, regionId = North, spawnPointId = "Crypt" };
        var config = new Rift { location = location };
        var objective = Objective(Clear, 1, config);
        var mission = new RiftObjectiveMissionPresentation { questObjective = objective };
        var forest = Zone(Forest);

        Hero.questManager.StartObjective(objective);
        Assert.Empty(Zone(Desert).dungeonSpawnManager.openEntrances);
        var dungeon = forest.dungeonSpawnManager.openEntrances["Crypt"];
        var enemy = new SpawnPoint { inUse = true, spawnPosition = new Vector3(90, 0, 0) };
        dungeon.enemySpawnManager.spawnPoints.Add(enemy);
        Assert.Equal("", objective.objectivePresentation.GetProgressText());

        forest.EnterDungeon("Crypt");
        // Entering frees the dungeon's enemy point even at x 90, far from the rift points at 30
        // and 40, and shows both quest rifts.
        Assert.False(enemy.inUse);
        Assert.Equal(2, Holding(dungeon, config).Count(p => p.rift.hasVisual));

        Tap(Holding(dungeon, config)[0].rift);
        int total;
        Assert.Equal(1, objective.GetProgress(out total));
        Assert.Equal(2, total);
        Assert.Equal("1/2", objective.objectivePresentation.GetProgressText());
        Assert.Equal("(1/2)", mission.GetProgressText(ProgressTemplate.Title));
        // One tap gives progress 1 of 2 and a single notification, and completion adds no second
        // one.
        Assert.Single(UIController.instance.notifications);

        Tap(Holding(dungeon, config)[0].rift);
        Assert.True(objective.completed);
        Assert.Single(UIController.instance.notifications);

        forest.LeaveDungeon();
        Assert.Equal("", mission.GetProgressText());
    }

    [Fact]
    public void Titles_translate_by_action_count_and_corruption()
    {
        var dungeon = new Rift { location = new DungeonLocation { dungeonSize = DungeonData.DungeonSize.Small } };
        var corrupted = new Rift { corruptionState = CorruptionState.Corrupted };

        // A count of 1 gives the singular title and Corrupted adds the word; Clear needs a dungeon
        // location, so a plain Location gives "[Not defined]"; the mission presentation titles
        // Close with its count but has none for Clear.
        Assert.Equal("Close the rift", Objective(Close, 1, new Rift()).objectivePresentation.title);
        Assert.Equal("Close the corrupted rifts", Objective(Close, 2, corrupted).objectivePresentation.title);
        Assert.Equal("Clear the small dungeon of its 2 rifts", Objective(Clear, 2, dungeon).objectivePresentation.title);
        Assert.Equal("[Not defined]", Objective(Clear, 1, new Rift { location = new Location() }).objectivePresentation.title);
        Assert.Equal("Close 3 rifts", new RiftObjectiveMissionPresentation { questObjective = Objective(Close, 3, new Rift()) }.title);
        Assert.Equal("[Rift objective]", new RiftObjectiveMissionPresentation { questObjective = Objective(Clear, 1, dungeon) }.title);
    }
}
