/*
 * Loads a zone's or dungeon's rift spawn points from a resource asset and keeps rifts open on
 * them. StartSpawning fills points through CreateSpawn and starts a timer that adds more on each
 * interval, and in zones every despawn calls HandleDespawn to refill below the minimum.
 * spawningState gates every spawn, and StopSpawning clears it before despawning all points so no
 * refill runs. MakeSpawnsAvailable places a quest's rift on enough free points to meet an
 * objective's target count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seltalio.Common.Extensions;
using Seltalio.Common.Timer;
using Seltalio.data;
using UnityEngine;
using ZoneSystem.Framework;

namespace ZoneSystem.Spawn
{
    public class RiftSpawnManager : SpawnManagerGeneric<RiftSpawnPoint>
    {
        /// <summary>
        /// Static, so one root object is shared by every manager and is created on first access
        /// under the persistent root.
        /// </summary>
        private static Transform _riftSpawnPointRoot;

        /// <summary>
        /// Stays null when the asset fails to load; CreateSpawn, StartSpawning and RemoveAllSpawns
        /// then skip their rift work.
        /// </summary>
        private readonly RiftSpawnData _riftSpawnData;

        public RiftSpawnManager(string areaName, Zone.ZoneId zoneId, bool isDungeon = false)
        {
            // For areaName Forest this gives LevelSpawnData/Forest/Forest_riftSpawns in a zone and
            // LevelSpawnData/Dungeons/Forest_riftSpawns in a dungeon.
            var assetPath = "LevelSpawnData/" + (!isDungeon ? areaName + "/" : "Dungeons/") + areaName + "_riftSpawns";
            _isDungeon = isDungeon;
            _zoneId = zoneId;

            // Load data from file
            var levelSpawnDataAsset = Resources.Load(assetPath);
            if (levelSpawnDataAsset != null)
            {
                // Instantiate works on a copy of the asset, so the inUse flags and manager links
                // set below change the copy and not the loaded resource.
                _riftSpawnData = (RiftSpawnData) UnityEngine.Object.Instantiate(levelSpawnDataAsset);

                // spawnPoints and _riftSpawnData.spawnPoints are the same list, so the shuffle in
                // CreateSpawn reorders both.
                spawnPoints = _riftSpawnData.spawnPoints;

                foreach (var spawnPoint in _riftSpawnData.spawnPoints)
                {
                    spawnPoint.inUse = false;
                    spawnPoint.riftSpawnManager = this;

                    // Dungeon points get no despawn handler, so closing a dungeon rift does not
                    // trigger a refill.
                    if (isDungeon == false) {
                        spawnPoint.onDespawn += HandleDespawn;
                    }
                }

                var zoneSpawnInfo = SpawnData.GetZoneInfo(_zoneId);
                if (zoneSpawnInfo != null)
                {
                    spawnInfo = zoneSpawnInfo.riftsInfo;
                }

                // Without zone info or with an interval of zero or less there is no timer, and
                // rifts come only from StartSpawning, refills and quest calls.
                if (spawnInfo != null && spawnInfo.spawnInterval > 0)
                {
                    spawnTimer = new Timer(spawnInfo.spawnInterval, false);
                    spawnTimer.intervalElapsed += TriggerSpawn;
                }
            }
            else
            {
                Log.Error("The rift spawn data asset has not been loaded successfully ! :( \n Asset path: " + assetPath);
            }
        }

        /*
         *  Automatically created containers
         */

        public static Transform riftSpawnPointRoot
        {
            get
            {
                if (_riftSpawnPointRoot == null)
                {
                    _riftSpawnPointRoot = new GameObject("RIFT_SPAWNS_ROOT").transform;
                    _riftSpawnPointRoot.parent = GameController.persistentRoot.transform;
                }

                return _riftSpawnPointRoot;
            }
        }

        private void TriggerSpawn()
        {
            CreateSpawn(true);
        }

        /// <summary>
        /// Opens more rifts only while spawning is on and the live count has dropped below the
        /// zone's minimum.
        /// </summary>
        private void HandleDespawn(SpawnPoint spawnpoint) {
            if (spawningState && totalSpawns < SpawnData.GetZoneInfo(_zoneId).riftsInfo.spawnMin) {
                CreateSpawn(true);
            }
        }

        // Spawning pauses for the despawn, so a refill does not take the freed point.
        private void DespawnWithoutRefill(RiftSpawnPoint spawnPoint)
        {
            // The previous state is restored afterwards, so a manager that was paused stays
            // paused.
            var wasSpawning = spawningState;
            spawningState = false;
            spawnPoint.Despawn();
            spawningState = wasSpawning;
        }

        public override void CreateSpawn(bool singleSpawn)
        {
            // Spawn an actual rift
            if (_riftSpawnData != null)
            {
                // mix it up
                _riftSpawnData.spawnPoints.Shuffle();

                var spawnCounter = 0;

                // calculate the total spawns we'll create
                int spawnsToCreate;
                // Create all spawns for dungeons
                if (_isDungeon)
                {
                    // The spawnMin and spawnMax limits in spawnInfo are not used here.
                    spawnsToCreate = _riftSpawnData.spawnPoints.Count;
                }
                else
                {
                    // Clamps the room left under spawnMax to at least the shortfall below spawnMin
                    // and at most the point count. With max 5, min 2, 1 live and 10 points this
                    // gives 4. With 6 live it gives -1, so the loop stops at once.
                    spawnsToCreate = Mathf.Clamp(spawnInfo.spawnMax - totalSpawns, spawnInfo.spawnMin - totalSpawns,
                        _riftSpawnData.spawnPoints.Count);
                }

                foreach (var spawnPoint in _riftSpawnData.spawnPoints)
                {
                    // don't spawn more than we're allowed to.
                    if (spawnCounter >= spawnsToCreate)
                    {
                        break;
                    }

                    // A point is used only if it is free, more than 20 units from the hero
                    // (squared distance 400), spawning is on, the feature check passes and the
                    // area reports the position clear. Points that fail are passed over, so fewer
                    // than spawnsToCreate may open.
                    var distanceFromHero = Vector3.SqrMagnitude(spawnPoint.spawnPosition - Hero.ingameModel.transform.localPosition);

                    // if the hero is too close to the spawn point we skip it
                    if (spawnPoint.inUse == false && distanceFromHero > 400 && spawningState && FeatureUnlockSystem.IsGameFeatureUnlocked("d4ef6e35-0e76-4465-bb14-3d4dbe82ba1e")
                        && area.IsSpawnPositionClear(spawnPoint))
                    {
                        spawnPoint.Spawn();
                        spawnCounter++;

                        // Break out if it was only meant to create a single spawn
                        if (singleSpawn == true && totalSpawns >= spawnInfo.spawnMin)
                        {
                            break;
                        }
                    }
                }
            }

            base.CreateSpawn(singleSpawn);
        }

        /*
         *  Spawn Manager implementation methods
         */
        #region Start / Stop

        public override void StartSpawning()
        {
            if (_riftSpawnData != null)
            {
                // spawningState must be set before CreateSpawn, which opens nothing while it is
                // false.
                spawningState = true;

                CreateSpawn(false);

                // The timer starts only for repeating managers that have one.
                if (!oneShotSpawn && spawnTimer != null)
                {
                    spawnTimer.Start();
                }
            }

            // The quest handler is added even when no spawn data loaded, and StopSpawning removes
            // it.
            Hero.questManager.OnQuestObjectiveProgress += HandleObjectiveProgress;
        }

        public override void StopSpawning()
        {
            // Clearing spawningState first keeps HandleDespawn from refilling points while
            // RemoveAllSpawns empties them.
            spawningState = false;

            RemoveAllSpawns();

            if (spawnTimer != null)
            {
                spawnTimer.Stop();
            }

            Hero.questManager.OnQuestObjectiveProgress -= HandleObjectiveProgress;
        }

        public override void ResetSimulation()
        {
            // Stopping first removes the quest handler, so the restart does not subscribe it
            // twice.
            StopSpawning();
            StartSpawning();
        }

        #endregion

        #region Re-Useable SpawnPoint spawning and de-spawning

        public override void RemoveAllSpawns()
        {
            if (_riftSpawnData != null)
            {
                foreach (var riftSpawnPoint in _riftSpawnData.spawnPoints)
                {
                    riftSpawnPoint.Despawn();
                }
            }

            // Forces the count to zero after the loop, whatever the per-point decrements left.
            totalSpawns = 0;
        }

        #endregion

        public void OpenAllRifts(Rift riftConfig)
        {
            foreach (var spawnPoint in spawnPoints)
            {
                // Each point is freed first without a refill and then given this rift config, so a
                // point holding a different rift has it replaced.
                DespawnWithoutRefill(spawnPoint);
                spawnPoint.riftSpawnManager = this;
                spawnPoint.Spawn(riftConfig);
            }
        }

        /*
         * 	Visualize spawning and de-spawning moved to respective spawn point in order for those to be pickable
         * 	(if visible)
         */

        public override void CreateVisuals()
        {
            foreach (var spawnPoint in spawnPoints)
            {
                // Only in-use points hold a rift, and the point's visual methods go through it.
                if (spawnPoint.inUse)
                {
                    spawnPoint.CreateVisual();
                }
            }

            base.CreateVisuals();
        }

        public override void DestroyVisuals()
        {
            foreach (var spawnPoint in spawnPoints)
            {
                if (spawnPoint.inUse)
                {
                    spawnPoint.DestroyVisual();
                }
            }

            base.DestroyVisuals();
        }

        private void HandleObjectiveProgress(QuestObjectiveAbs obj)
        {
            if (obj is RiftObjective)
            {
                obj.MakeObjectiveTargetsAvailable();
            }
        }

        public void MakeSpawnsAvailable(RiftQuestEventArgs riftQuestEventArgs, int currentObjectiveTargetCount, int objectiveTargetCount)
        {
            var updatedPresentation = false;
            var riftConfig = riftQuestEventArgs.rift;
            // Only the Close action opens rifts; for any other action nothing changes and no
            // presentation event fires.
            if (riftQuestEventArgs.riftQuestEventAction == RiftQuestEventArgs.RiftQuestEventAction.Close)
            {
                // The rift must not be in a dungeon and must belong to the current zone or to any
                // zone.
                if (!(riftConfig.location is DungeonLocation) &&
                    (GameController.world.currentZone.zoneId == riftConfig.location.zoneId ||
                     riftConfig.location.zoneId == Zone.ZoneId.Anywhere))
                {
                    List<RiftSpawnPoint> availableRiftSpawnPoints;
                    // An explicit spawnPointId narrows the candidates to that point; otherwise
                    // points in the rift's region qualify, or every point if the region is
                    // Anywhere.
                    if (string.IsNullOrEmpty(riftQuestEventArgs.questEventLocation.spawnPointId))
                    {
                        availableRiftSpawnPoints = spawnPoints
                            .Where(point => point.location.regionId == riftConfig.location.regionId ||
                                            riftConfig.location.regionId == Zone.RegionId.Anywhere).ToList();
                    }
                    else
                    {
                        availableRiftSpawnPoints = spawnPoints.Where(point => point.id == riftQuestEventArgs.questEventLocation.spawnPointId).ToList();
                    }

                    availableRiftSpawnPoints.Shuffle();
                    
                    var spawnCounter = 0;
                    var counter = currentObjectiveTargetCount;
                    // Walking backwards lets RemoveAt drop entries without shifting the ones not
                    // yet visited. Points already holding this rift count toward the target and
                    // are removed, and points within 20 units of the hero are removed as well.
                    for (var idx = availableRiftSpawnPoints.Count - 1; idx >= 0; idx--) {
                        var spawn = availableRiftSpawnPoints[idx];
                        if (spawn.inUse && spawn.rift.Equals(riftConfig)) {
                            counter++;
                            availableRiftSpawnPoints.RemoveAt(idx);
                        } else if (Vector3.SqrMagnitude(spawn.spawnPosition - Hero.ingameModel.transform.position) <= 400) {
                            availableRiftSpawnPoints.RemoveAt(idx);
                        }
                    }
                    // Opens rifts on the remaining points in shuffled order until the target is
                    // met or the points run out; with 1 target done, 1 rift already open and a
                    // target of 4, it opens two.
                    while (counter < objectiveTargetCount && spawnCounter < availableRiftSpawnPoints.Count) {
                        var spawn = availableRiftSpawnPoints[spawnCounter];

                        // We must clear the spawn position for enemyspawns
                        if (!area.IsSpawnPositionClear(spawn))
                        {
                            area.ClearRangeForSpawn(spawn, null, new List<Type> { typeof (EnemySpawnManager) });
                        }
                        
                        // The chosen point may hold a different rift, which is closed without a
                        // refill before this one opens.
                        DespawnWithoutRefill(spawn);

                        spawn.riftSpawnManager = this;
                        spawn.Spawn(riftConfig);
                        riftQuestEventArgs.RegisterTargetSpawnPoint(spawn);

                        counter++;
                        spawnCounter++;
                        updatedPresentation = true;
                    }
                }
            }

            if (updatedPresentation)
            {
                // Fires once after the loop, and only when at least one rift was opened.
                onUpdatedPresentation.SafeInvoke();
            }
        }
    }
}
