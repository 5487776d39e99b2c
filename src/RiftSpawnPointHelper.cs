/*
 * Runs in edit mode as well as play mode. Every frame it copies this object's local position,
 * rotation and scale into the assigned spawn point, so moving the object edits the spawn data.
 */
using UnityEngine;
using Seltalio.Controllers;

[ExecuteInEditMode]
public class RiftSpawnPointHelper : MonoBehaviour 
{
    public RiftSpawnPoint riftSpawnPoint;
    public static bool drawGizmo = true;

    void Update()
    {
        if (riftSpawnPoint == null)
            return;

        riftSpawnPoint.spawnPosition = this.transform.localPosition;
        riftSpawnPoint.spawnRotation = this.transform.localRotation;
        riftSpawnPoint.spawnScale = this.transform.localScale;
    }
}
