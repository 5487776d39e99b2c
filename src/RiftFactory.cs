/*
 * Builds rift data objects and their scene objects. CreateRift fills a new Rift either from a
 * spawn point or by copying a configuration rift, and always links it to the spawn point.
 * CreateRiftGameobject instantiates the rift prefab from Resources, parents it under the rift
 * spawn root and places it at the spawn point's local pose. It then stores the prefab's
 * RiftController on the rift.
 */
using UnityEngine;
using Seltalio.Common.Extensions;
using Seltalio.Controllers;
using Seltalio.data;
using Seltalio.data.strings;

public static class RiftFactory
{
	private const string RES_PATH = "DorteVan/Prefabs/Minions/";
	private const string RIFT_PREFAB_NAME = "Rift";
	
	public static Rift CreateRift(RiftSpawnPoint spawnPoint, Rift riftConfig = null)
	{
		var rift = new Rift();

		// Without a configuration, demonAmount, levelIncrease, enemyType and corruptionState keep
		// the Rift defaults, for example 3 demons and a level increase of 2.
		if (riftConfig == null)
		{
			rift.location = spawnPoint.location;
			rift.tribe = spawnPoint.tribe;
			rift.shouldSpawnShardKeepers = spawnPoint.shouldSpawnShardKeepers;
			rift.spawnPoint = spawnPoint;
		}
		else
		{
			rift.location = riftConfig.location;
			rift.tribe = riftConfig.tribe;
			rift.corruptionState = riftConfig.corruptionState;
			rift.demonAmount = riftConfig.demonAmount;
			rift.shouldSpawnShardKeepers = riftConfig.shouldSpawnShardKeepers;
			rift.levelIncrease = riftConfig.levelIncrease;
			rift.enemyType = riftConfig.enemyType;
		}

		rift.spawnPoint = spawnPoint;

		return rift;
	}
	
	public static GameObject CreateRiftGameobject(Rift rift)
	{
		GameObject go = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>(RES_PATH+RIFT_PREFAB_NAME));
		
		go.transform.parent = ZoneSystem.Spawn.RiftSpawnManager.riftSpawnPointRoot;

		// The pose is local to the spawn root, matching the local transform values that
		// RiftSpawnPointHelper records.
		go.transform.localPosition = rift.spawnPoint.spawnPosition;
		go.transform.localRotation = rift.spawnPoint.spawnRotation;

		rift.controller = go.GetComponent<RiftController>();
		return go;
	}
}
