/*
 * Builds a fresh game for each test. It shuts down the previous world, registers the rift prefab
 * and both zones' rift spawn data as assets, sets the rift feature's unlock state, and starts a
 * new GameController by sending it Start. The other helpers build spawn data along the x axis,
 * look up zones and open points, make rift objectives and close a rift by sending OnMouseDown, as
 * a tap would.
 */
using System.Linq;
using Seltalio.Controllers;
using Seltalio.data;
using UnityEngine;
using Xunit;
using ZoneSystem.Framework;

// The game's static state is shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the engine's part: imported assets, save data, and the GameController's Start.
public static class Game
{
    public const string RiftFeature = "d4ef6e35-0e76-4465-bb14-3d4dbe82ba1e";

    public static void Start(RiftSpawnData forest, RiftSpawnData desert, bool unlocked = true)
    {
        if (GameController.world != null)
        {
            foreach (var zone in GameController.world.zones.Values)
            {
                zone.riftSpawnManager.StopSpawning();
            }
            Object.Destroy(GameController.persistentRoot);
        }

        // Assets that one test adds, such as a dungeon's spawn data, are dropped here so the next
        // test starts without them.
        Resources.assets.Clear();
        var prefab = new GameObject("Rift");
        prefab.AddComponent<RiftController>();
        Resources.assets["DorteVan/Prefabs/Minions/Rift"] = prefab;
        Resources.assets["LevelSpawnData/Forest/Forest_riftSpawns"] = forest;
        Resources.assets["LevelSpawnData/Desert/Desert_riftSpawns"] = desert;
        FeatureUnlockSystem.SetGameFeatureUnlocked(RiftFeature, unlocked);

        new GameObject("Game").AddComponent<GameController>().gameObject.SendMessage("Start");
    }

    // Points along x; the hero starts at the origin, so x below 20 is within 20 units of him.
    public static RiftSpawnData Data(Zone.ZoneId zoneId, Zone.RegionId regionId, params float[] xs)
    {
        var data = new RiftSpawnData();
        // Each point's id and spawnPointId join the zone name and x, so Forest with 30 gives
        // "Forest30", the id the tests look points up by.
        data.spawnPoints.AddRange(xs.Select(x => new RiftSpawnPoint
        {
            id = zoneId + "" + x,
            location = new Location { zoneId = zoneId, regionId = regionId, spawnPointId = zoneId + "" + x },
            spawnPosition = new Vector3(x, 0, 0),
        }));
        return data;
    }

    public static Zone Zone(Zone.ZoneId zoneId)
    {
        return GameController.world.zones[zoneId];
    }

    public static RiftSpawnPoint[] Open(Area area)
    {
        return area.riftSpawnManager.GetSpawnPoints().Where(p => p.inUse).ToArray();
    }

    public static RiftObjective Objective(RiftQuestEventArgs.RiftQuestEventAction action, int targetCount, params Rift[] rifts)
    {
        var objective = new RiftObjective { targetCount = targetCount, objectivePresentation = new RiftObjectiveMainQuestPresentation() };
        objective.questEventArgs.AddRange(rifts.Select(rift => new RiftQuestEventArgs(rift, action)));
        return objective;
    }

    public static void Tap(Rift rift)
    {
        rift.riftGameObject.SendMessage("OnMouseDown");
    }
}
