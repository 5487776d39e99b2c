/*
 * Spawn point that holds at most one rift. Spawn builds the rift through RiftFactory, raises the
 * manager's totalSpawns and fires onSpawn, and Despawn, which also runs when the rift completes,
 * undoes those steps.
 */
using System;
using Seltalio.Common.Extensions;
using Seltalio.data;
using UnityEngine;
using ZoneSystem.Framework;
using ZoneSystem.Spawn;

[Serializable]
public class RiftSpawnPoint : SpawnPoint
{
    public Rift rift;
    public RiftSpawnManager riftSpawnManager;
    public bool shouldSpawnShardKeepers;

    /// <summary>
    /// Does nothing while the point is in use, so a second call cannot create a rift over the
    /// first; a null config is passed to the factory unchanged.
    /// </summary>
    public void Spawn(Rift riftConfig = null)
    {
        if (!inUse)
        {
            inUse = true;

            rift = RiftFactory.CreateRift(this, riftConfig);
            rift.onCompletedRift += Despawn;

            // update the count
            riftSpawnManager.totalSpawns++;

            onSpawn.SafeInvoke(this);

            // A visual is built only when the manager's area is an active zone or when this
            // manager belongs to the current dungeon.
            var zone = riftSpawnManager.area as Zone;
            if (zone != null && zone.isActive)
            {
                CreateVisual();
            }

            var dungeon = GameController.world.currentZone.currentDungeon;
            if (dungeon != null && dungeon.riftSpawnManager == riftSpawnManager)
            {
                CreateVisual();
            }
        }
    }

    public override void Despawn()
    {
        if (inUse == false)
        {
            return;
        }

        DestroyVisual();

        inUse = false;
        riftSpawnManager.totalSpawns--;
        // The rift is cleared before the listeners run, since a refill may spawn a new rift here.
        rift = null;
        onDespawn.SafeInvoke(this);
    }

    /// <summary>
    /// Both visual methods go through rift, so they work only while the point is in use.
    /// </summary>
    public override void CreateVisual()
    {
        rift.CreateVisual();
    }

    public override void DestroyVisual()
    {
        rift.DestroyVisual();
    }
}
