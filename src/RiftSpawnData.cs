/*
 * Asset holding a list of rift spawn points.
 */
using UnityEngine;
using System.Collections.Generic;
using Seltalio.Controllers;
using Seltalio.data;

public class RiftSpawnData : ScriptableObject
{
    public List<RiftSpawnPoint> spawnPoints = new List<RiftSpawnPoint>();
}
