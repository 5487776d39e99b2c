/*
 * Holds the hero's started objectives and passes quest events to them; objectives report progress
 * back through RaiseObjectiveProgress, which raises OnQuestObjectiveProgress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seltalio.Common.Extensions;

namespace Seltalio.data
{
    public class QuestManager
    {
        private readonly List<QuestObjectiveAbs> _objectives = new List<QuestObjectiveAbs>();

        public event Action<QuestObjectiveAbs> OnQuestObjectiveProgress;

        public static void FireQuestEvent(QuestEventArgs questEventArg)
        {
            // Static, so events always go to Hero.questManager, which must be set; a copy is
            // iterated, so an objective started by a handler misses this event.
            foreach (var objective in Hero.questManager._objectives.ToArray())
            {
                objective.HandleQuestEvent(questEventArg);
            }
        }

        public void StartObjective(QuestObjectiveAbs objective)
        {
            // Kept even when Activate leaves it inactive; MakeObjectiveTargetsAvailable skips
            // inactive ones.
            _objectives.Add(objective);
            objective.Activate();
        }

        public void MakeObjectiveTargetsAvailable()
        {
            foreach (var objective in _objectives.Where(o => o.active).ToArray())
            {
                objective.MakeObjectiveTargetsAvailable();
            }
        }

        internal void RaiseObjectiveProgress(QuestObjectiveAbs objective)
        {
            OnQuestObjectiveProgress.SafeInvoke(objective);
        }
    }
}
