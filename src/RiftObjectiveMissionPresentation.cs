/*
 * Produces title and progress text for a rift objective in a mission, from the objective's first
 * event args. Only Close objectives get a translated title; Clear gets a placeholder. Clear
 * progress works as in the main-quest presentation: cleaned rifts against the current dungeon's
 * rift spawn point count when it is the target dungeon. Outside any dungeon the result is an empty
 * string for every template.
 */
using System;
using Seltalio.Controllers;
using Seltalio.data;
using Seltalio.data.strings;
using UnityEngine;

[Serializable]
public class RiftObjectiveMissionPresentation : MissionQuestObjectivePresentation
{
    protected override string GetComputedTitle()
    {
        RiftQuestEventArgs qe = (RiftQuestEventArgs)questObjective.questEventArgs[0];
        if (qe.riftQuestEventAction == RiftQuestEventArgs.RiftQuestEventAction.Close)
            return Translate(StringKeys.QuestObjective.RiftObjective_DestroyRift_mission, qe.rift.corruptionState, questObjective.targetCount, questObjective.targetCount);

        return "[Rift objective]";
    }

    public override string GetProgressText(ProgressTemplate template = ProgressTemplate.ProgressBar)
    {
        RiftQuestEventArgs qe = (RiftQuestEventArgs)questObjective.questEventArgs[0];

        if (qe.riftQuestEventAction == RiftQuestEventArgs.RiftQuestEventAction.Clear)
        {
            if (GameController.world.currentZone.currentDungeon != null)
            {
                if (GameController.world.currentZone.currentDungeon.zoneId == qe.rift.location.zoneId &&
                    GameController.world.currentZone.currentDungeon.regionId == qe.rift.location.regionId &&
                    GameController.world.currentZone.currentDungeon.dungeonId == qe.rift.location.spawnPointId)
                {
                    int total = GameController.world.currentZone.currentDungeon.riftSpawnManager.GetSpawnPoints().Count;
                    return string.Format(this.GetProgressTemplate(template), ((RiftObjective)questObjective).cleanedRifts, total);
                }
            }
            else
            {
                return string.Empty;
            }
        }


        // Reached for Close objectives and for Clear objectives inside a dungeon other than the
        // target.
        return base.GetProgressText(template);
    }
}
