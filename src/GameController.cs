/*
 * Builds the game state on Start. This object becomes the persistent root, and the hero gets a
 * model object and a quest manager. A UI controller is attached, and a zone is made for each zone
 * id except Anywhere. The first zone becomes current and active, then every zone starts spawning
 * rifts. Each Update advances all running timers by the frame's delta time.
 */
using System;
using System.Linq;
using Seltalio.Common.Timer;
using Seltalio.Controllers;
using Seltalio.data;
using UnityEngine;
using ZoneSystem.Framework;

public class GameController : MonoBehaviour
{
    public static World world;
    public static GameObject persistentRoot;

    private void Start()
    {
        persistentRoot = gameObject;
        Hero.ingameModel = new GameObject("Hero");
        Hero.questManager = new QuestManager();
        UIController.instance = gameObject.AddComponent<UIController>();

        world = new World();
        foreach (Zone.ZoneId zoneId in Enum.GetValues(typeof(Zone.ZoneId)))
        {
            if (zoneId != Zone.ZoneId.Anywhere)
            {
                world.zones[zoneId] = new Zone(zoneId.ToString(), zoneId);
            }
        }

        // RiftSpawnPoint.Spawn reads the world and its current zone, so both are set before spawning.
        world.currentZone = world.zones.Values.First();
        world.currentZone.isActive = true;

        foreach (var zone in world.zones.Values)
        {
            zone.riftSpawnManager.StartSpawning();
        }
    }

    private void Update()
    {
        Timer.AdvanceRunning(Time.deltaTime);
    }
}
