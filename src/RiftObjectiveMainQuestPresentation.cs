/*
 * Produces the title and progress text for a rift objective in a main quest, reading only the
 * objective's first event args. A Close objective gets a translated destroy-rift title. A Clear
 * objective on a dungeon location gets a dungeon title; other cases get placeholder strings.
 * Progress is custom only for Clear objectives. In the objective's own dungeon it shows cleaned
 * rifts against that dungeon's rift spawn point count. Outside any dungeon it is blank, and in
 * other cases the base class handles it.
 */
using System;
using Seltalio.Controllers;
using Seltalio.data;
using Seltalio.data.strings;
using UnityEngine;

[Serializable]
public class RiftObjectiveMainQuestPresentation : MainQuestObjectivePresentation
{
    protected override string GetComputedTitle()
    {
        RiftQuestEventArgs e = (RiftQuestEventArgs)questObjective.questEventArgs[0];
        
        switch (e.riftQuestEventAction)
        {
            case RiftQuestEventArgs.RiftQuestEventAction.Close:
                // The target count is passed both alongside the corruption state and, for Clear,
                // inside the extra argument array with the dungeon's display name.
                return Translate(StringKeys.QuestObjective.RiftObjective_DestroyRift, e.rift.corruptionState, questObjective.targetCount);
            case RiftQuestEventArgs.RiftQuestEventAction.Clear:
                DungeonLocation dl = e.rift.location as DungeonLocation;
                if (dl != null)
                    return Translate(StringKeys.QuestObjective.RiftObjective_RiftDungeon, e.rift.corruptionState, questObjective.targetCount, 
                        new object[] { questObjective.targetCount, DungeonData.GetDisplayNameForTribe(EnemyData.Tribe.None, dl.dungeonSize, 1) });
                else
                    return "[Not defined]";
        }

        return "[Rift objective]";
    }

    public override string GetProgressText(ProgressTemplate template = ProgressTemplate.ProgressBar)
    {
        RiftQuestEventArgs qe = (RiftQuestEventArgs)questObjective.questEventArgs[0];

        if (qe.riftQuestEventAction == RiftQuestEventArgs.RiftQuestEventAction.Clear)
        {
            if (GameController.world.currentZone.currentDungeon != null)
            {
                // A dungeon matches when zone and region ids agree and its dungeonId equals the
                // location's spawnPointId.
                if (GameController.world.currentZone.currentDungeon.zoneId == qe.rift.location.zoneId &&
                    GameController.world.currentZone.currentDungeon.regionId == qe.rift.location.regionId && 
                    GameController.world.currentZone.currentDungeon.dungeonId == qe.rift.location.spawnPointId)
                {
                    int total = GameController.world.currentZone.currentDungeon.riftSpawnManager.GetSpawnPoints().Count;
                    // For example, 2 cleaned rifts in a dungeon with 5 rift spawn points formats
                    // the template with 2 and 5.
                    return string.Format(this.GetProgressTemplate(template), ((RiftObjective)questObjective).cleanedRifts, total);
                }
            }
            else
            {
                switch (template)
                {
                    case ProgressTemplate.ProgressBar:
                        return string.Empty;
                    case ProgressTemplate.Title:
                        return string.Empty;
                    default:
                        // Only ProgressBar and Title are handled outside a dungeon; any other
                        // template throws here.
                        throw new ArgumentOutOfRangeException("template");
                }
            }
        }

        // Reached for Close objectives and for Clear objectives while inside a different dungeon.
        return base.GetProgressText(template);
    }
}
