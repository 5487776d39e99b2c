// The host: plays the engine's part for the game scripts, as Unity would, and prints what happened.
using System;
using System.IO;
using System.Linq;
using Seltalio.Controllers;
using Seltalio.data;
using UnityEngine;
using ZoneSystem.Framework;
using ZoneSystem.Spawn;

// The assets the engine would have imported: the Rift prefab and a RiftSpawnData per zone.
var prefab = new GameObject("Rift");
prefab.AddComponent<RiftController>();
Resources.assets["DorteVan/Prefabs/Minions/Rift"] = prefab;
foreach (var zoneId in new[] { Zone.ZoneId.Forest, Zone.ZoneId.Desert })
{
    var spawnData = new RiftSpawnData();
    // Two points stand within 20 units of the hero's start, so they stay closed at first.
    foreach (var position in new[] { new Vector3(10, 0, 0), new Vector3(0, 0, 10), new Vector3(40, 0, 0), new Vector3(0, 0, 40), new Vector3(40, 0, 40) })
    {
        var id = zoneId + "_" + position.x + "_" + position.z;
        spawnData.spawnPoints.Add(new RiftSpawnPoint
        {
            id = id,
            location = new Location { zoneId = zoneId, regionId = Zone.RegionId.North, spawnPointId = id },
            spawnPosition = position,
        });
    }
    Resources.assets["LevelSpawnData/" + zoneId + "/" + zoneId + "_riftSpawns"] = spawnData;
}
Directory.CreateDirectory("Assets/Resources");

// Save data: the rift feature is unlocked.
FeatureUnlockSystem.SetGameFeatureUnlocked("d4ef6e35-0e76-4465-bb14-3d4dbe82ba1e", true);

var game = new GameObject("Game");
game.AddComponent<GameController>();
var fpsObject = new GameObject("FPS");
var fpsCounter = fpsObject.AddComponent<FPSCounter>();
game.SendMessage("Start");
fpsObject.SendMessage("Start");

// Quest data: one "close two rifts" mission objective, its rifts marked * below.
var questRift = new Rift { location = new Location { zoneId = Zone.ZoneId.Forest }, tribe = EnemyData.Tribe.Demons };
var forest = GameController.world.currentZone;
void PrintRifts(string when)
{
    var open = forest.riftSpawnManager.GetSpawnPoints().Where(p => p.inUse).Select(p => p.id + (p.rift.Equals(questRift) ? "*" : ""));
    var root = RiftSpawnManager.riftSpawnPointRoot;
    var shown = Enumerable.Range(0, root.childCount).Select(i => root.GetChild(i).GetComponent<RiftController>().rift.spawnPoint.id);
    Console.WriteLine(when + ": open in " + forest.zoneId + ": " + string.Join(", ", open) + "; under " + root.gameObject.name + ": " + string.Join(", ", shown));
}
PrintRifts("After Start");

var objective = new RiftObjective { targetCount = 2, objectivePresentation = new RiftObjectiveMissionPresentation() };
objective.questEventArgs.Add(new RiftQuestEventArgs(questRift, RiftQuestEventArgs.RiftQuestEventAction.Close));
Hero.questManager.StartObjective(objective);
PrintRifts("Objective started");

// The hero walks away, then frames run past the zone's spawn interval.
Hero.ingameModel.transform.localPosition = new Vector3(-100, 0, -100);
Time.unscaledDeltaTime = 0.02f;
for (var frame = 0; frame < 1600; frame++)
{
    game.SendMessage("Update");
    fpsObject.SendMessage("Update");
    if (frame >= 100)
    {
        fpsCounter.AddSampledFramerate();
    }
}
PrintRifts("After " + SpawnData.GetZoneInfo(Zone.ZoneId.Forest).riftsInfo.spawnInterval + " s");

var presentation = objective.objectivePresentation;
Console.WriteLine("Objective: " + presentation.title + " " + presentation.GetProgressText());
var tapped = forest.riftSpawnManager.GetSpawnPoints().First(p => p.inUse && p.rift.Equals(questRift));
var tappedRift = tapped.rift;
tappedRift.riftGameObject.SendMessage("OnMouseDown");
Console.WriteLine("Tapped the rift at " + tapped.id + ": finished " + tappedRift.finished + ", point in use " + tapped.inUse);
Console.WriteLine("Objective: " + presentation.title + " " + presentation.GetProgressText());
PrintRifts("After the tap");

Console.WriteLine("FPSCounter.currentFps: " + fpsCounter.currentFps);
fpsCounter.SaveScoreToFile();
Console.WriteLine("FramerateLog.txt: " + File.ReadLines("Assets/Resources/FramerateLog.txt").Last());
