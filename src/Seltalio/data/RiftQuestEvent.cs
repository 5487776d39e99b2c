/*
 * Defines the quest event for rifts and the objective that tracks it. RiftQuestEventArgs ties a
 * Rift to a Close or Clear action, takes its location and corruption from that rift, and matches
 * another event only on the same rift and action. RiftObjective makes targets available when it
 * activates and counts progress. Close objectives rely on the base quest logic. Clear objectives
 * count Close events inside the target dungeon in cleanedRifts until it reaches that dungeon's
 * rift spawn point count.
 */
using System;
using ZoneSystem.Spawn;
using Seltalio.Controllers;
using Seltalio.data.strings;
using ZoneSystem.Framework;
using Zone = ZoneSystem.Framework.Zone;

namespace Seltalio.data
{
    [Serializable]
    public class RiftQuestEventArgs : QuestEventArgs
    {
        /// <summary>
        /// A parameterless instance still has a rift, so questEventLocation and isCorrupted do not
        /// start from null.
        /// </summary>
        public Rift rift = new Rift();
        public RiftQuestEventAction riftQuestEventAction;

        public enum RiftQuestEventAction
        {
            Close,
            Clear,
        }

        public RiftQuestEventArgs()
        {
        }

        public RiftQuestEventArgs(Rift rift, RiftQuestEventAction riftQuestEventAction)
        {
            this.rift = rift;
            this.riftQuestEventAction = riftQuestEventAction;
        }

        /* overrides from QuestEventArgs */

        public override Location questEventLocation
        {
            get { return rift.location; }
        }

        public override string eventAction
        {
            get { return riftQuestEventAction.ToString(); }
        }

        public override bool isCorrupted
        {
            get { return (rift != null && rift.isCorrupted); }
        }

        /// <summary>
        /// Returns 0 only when the base comparison is 0 and, for rift args, both the rift (by
        /// Equals) and the action match. Any mismatch gives -1 and never a positive value, so this
        /// acts as an equality test rather than an ordering. Other argument types keep the base
        /// result.
        /// </summary>
        protected override int CompareToValues(QuestEventArgs other)
        {
            int value = base.CompareToValues(other);

            if (value == 0 && other is RiftQuestEventArgs)
            {
                var otherEventArgs = (RiftQuestEventArgs)other;

                bool riftMatch = this.rift.Equals(otherEventArgs.rift);
                bool riftActionMatch = this.riftQuestEventAction == otherEventArgs.riftQuestEventAction;
                if (riftMatch == true && riftActionMatch == true)
                    value = 0;
                else
                    value = -1;
            }

            return value;
        }

        protected override void DespawnTarget(SpawnPoint spawnPoint)
        {
            base.DespawnTarget(spawnPoint);

            // Dungeon rifts are left alone. Elsewhere, a corrupted target's rift at that spawn
            // point is uncorrupted only while the point is in use and the rift is still corrupted
            // and unfinished.
            if (!(this.questEventLocation is DungeonLocation))
            {
                if (rift.isCorrupted)
                {
                    RiftSpawnPoint rsp = spawnPoint as RiftSpawnPoint;
                    if (rsp != null)
                    {
                        if (rsp.inUse && rsp.rift.isCorrupted && !rsp.rift.finished)
                        {
                            rsp.rift.SetCorruption(false);
                        }
                    }
                }
            }
        }

    }
    [Serializable]
    public class RiftObjective : QuestObjective<RiftQuestEventArgs>
    {
        /// <summary>
        /// Counts Close events in the target dungeon for a Clear objective; reset to 0 whenever
        /// Clear targets are made available.
        /// </summary>
        public int cleanedRifts = 0;

        /* overrides from QuestObjective */

        public override bool queuedLoot
        {
            // Always true for rift objectives.
            get { return true; }
        }

        public override EnemyData.Tribe tribe
        {
            get
            {
                // The tribe comes from the first event args' rift.
                RiftQuestEventArgs e = (RiftQuestEventArgs) questEventArgs[0];
                return e.rift.tribe;
            }
        }

        public override Location location
        {
            get { return questEventArgs[0].questEventLocation; }
        }

        public override void MakeObjectiveTargetsAvailable()
        {
            if (!this.active)
                return;

            // Inside a dungeon with random targets, only the current dungeon is handled. Close
            // returns before the zone loop. Clear on a matching dungeon removes every enemy spawn
            // and opens all rifts; a dungeon location returns either way, while a non-dungeon
            // location falls through to the zone loop.
            if (Hero.isInsideDungeon && hasRandomTargets)
            {
                RiftQuestEventArgs e = (RiftQuestEventArgs)questEventArgs[0];

                switch (e.riftQuestEventAction)
                {
                    case RiftQuestEventArgs.RiftQuestEventAction.Close:
                        GameController.world.currentZone.currentDungeon.riftSpawnManager.MakeSpawnsAvailable(e, this.currentTargetCount,  targetCount);
                        return;
                    case RiftQuestEventArgs.RiftQuestEventAction.Clear:
                        this.cleanedRifts = 0;

                        DungeonLocation dl = e.questEventLocation as DungeonLocation;
                        if (dl != null)
                        {
                            Dungeon dungeon = GameController.world.currentZone.currentDungeon;
                            if (dl.zoneId == dungeon.zoneId && dl.regionId == dungeon.regionId && dl.spawnPointId == dungeon.dungeonId)
                            {
                                /* Remove all spawnPoints */
                                dungeon.enemySpawnManager.RemoveAllSpawns();
                                dungeon.riftSpawnManager.OpenAllRifts(e.rift);
                            }

                            return;
                        }

                        break;
            
                }
            }

            // In every zone, random targets either open spawns for Close or open the objective's
            // dungeon entrance for Clear. Fixed targets open spawns for each working event arg,
            // from 0 up to that arg's fire count.
            foreach (Zone z in GameController.world.zones.Values)
            {
                if (hasRandomTargets)
                {
                    RiftQuestEventArgs e = (RiftQuestEventArgs)questEventArgs[0];

                    switch (e.riftQuestEventAction)
                    {
                        case RiftQuestEventArgs.RiftQuestEventAction.Close:
                            z.riftSpawnManager.MakeSpawnsAvailable(e, this.currentTargetCount, targetCount);
                            break;
                        case RiftQuestEventArgs.RiftQuestEventAction.Clear:
                            this.cleanedRifts = 0;

                            DungeonLocation dl = e.questEventLocation as DungeonLocation;
                            if (dl != null)
                            {
                                z.dungeonSpawnManager.OpenEntranceForObjective(dl, e.rift.tribe, e.rift.corruptionState, questEventArgs[0]);
                            }

                            break;
                    }
                }
                else
                {
                    RiftQuestEventArgs e;
                    foreach (QuestEventArgs questEventArg in this._workingEventArgs)
                    {
                        e = questEventArg as RiftQuestEventArgs;

                        z.riftSpawnManager.MakeSpawnsAvailable(e, 0,  questEventArg.eventFireCount);
                    }
                }
            }
            
        }

        /// <summary>
        /// Clear objectives never reach the base handler. Events fired while outside a dungeon,
        /// non-Close events and Close events at another location are all ignored.
        /// </summary>
        protected override void OnQuestEventFired(QuestEventArgs questEventArg)
        {
            RiftQuestEventArgs e = (RiftQuestEventArgs)this.questEventArgs[0];

            if (e.riftQuestEventAction == RiftQuestEventArgs.RiftQuestEventAction.Clear)
            {
                if (Hero.isInsideDungeon)
                {
                    RiftQuestEventArgs eventArgs = questEventArg as RiftQuestEventArgs;

                    if (eventArgs != null && eventArgs.riftQuestEventAction == RiftQuestEventArgs.RiftQuestEventAction.Close)
                    {
                        if (eventArgs.questEventLocation.Equals(e.questEventLocation))
                        {
                            this.cleanedRifts++;

                            if (showNotification)
                            {
                                this.ShowNotification();
                            }

                            int totalRifts = GameController.world.currentZone.currentDungeon.riftSpawnManager.GetSpawnPoints().Count;

                            // Completion needs an exact match. For example, with 3 rift spawn
                            // points, the third matching Close completes the objective.
                            if (this.cleanedRifts == totalRifts)
                            {
                                this.MarkCompleted(true);
                            }
                        }
                    }
                }
            }
            else
            {
                base.OnQuestEventFired(questEventArg);
            }
        }

        public override int GetProgress(out int total)
        {
            RiftQuestEventArgs e = (RiftQuestEventArgs)this.questEventArgs[0];

            if (e.riftQuestEventAction == RiftQuestEventArgs.RiftQuestEventAction.Clear)
            {
                // Hero.isInsideDungeon is tested first, so currentDungeon is only read when a
                // dungeon is active.
                if (Hero.isInsideDungeon && GameController.world.currentZone.currentDungeon.zoneId == e.rift.location.zoneId &&
                    GameController.world.currentZone.currentDungeon.regionId == e.rift.location.regionId &&
                    GameController.world.currentZone.currentDungeon.dungeonId == e.rift.location.spawnPointId)
                {
                    total = GameController.world.currentZone.currentDungeon.riftSpawnManager.GetSpawnPoints().Count;
                    return this.cleanedRifts;
                }
            }

            return base.GetProgress(out total);
        }

        public override void ShowNotification()
        {
            RiftQuestEventArgs e = (RiftQuestEventArgs)this.questEventArgs[0];

            if (e.riftQuestEventAction == RiftQuestEventArgs.RiftQuestEventAction.Clear)
            {
                if (GameController.world.currentZone.currentDungeon.zoneId == e.rift.location.zoneId &&
                    GameController.world.currentZone.currentDungeon.regionId == e.rift.location.regionId &&
                    GameController.world.currentZone.currentDungeon.dungeonId == e.rift.location.spawnPointId)
                {
                    int total = GameController.world.currentZone.currentDungeon.riftSpawnManager.GetSpawnPoints().Count;
                    // cleanedRifts is already incremented when OnQuestEventFired calls this. So a
                    // single-rift dungeon and the final rift (3 of 3) show no progress
                    // notification, while 1 of 3 and 2 of 3 do.
                    if(total > 1 && this.cleanedRifts < total)
                        UIController.instance.CreateObjectiveNotification(this.objectivePresentation.GetProgressNotificationText(),
                            this.GetNotificationCategories(), this.objectivePresentation.GetSpriteForQuestType());
                }
            }
            else
            {
                base.ShowNotification();
            }
        }

        public override bool IsObjectiveAvailable()
        {
            // Besides the base checks, the objective needs a game feature unlocked, identified by
            // a fixed id.
            return base.IsObjectiveAvailable() && FeatureUnlockSystem.IsGameFeatureUnlocked("d4ef6e35-0e76-4465-bb14-3d4dbe82ba1e");
        }

    }
}
