/*
 * Base for quest objectives. StartObjective calls Activate, which copies questEventArgs into a
 * working list and has the subclass make targets available. FireQuestEvent hands each event to
 * HandleQuestEvent, and the generic subclass forwards only events of type T to active objectives.
 * OnQuestEventFired counts a match, reports progress and may notify. At targetCount it completes
 * the objective, despawning every args object's targets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seltalio.Controllers;

namespace Seltalio.data
{
    [Serializable]
    public abstract class QuestObjectiveAbs
    {
        public List<QuestEventArgs> questEventArgs = new List<QuestEventArgs>();
        public bool active;
        public bool completed;
        public int targetCount = 1;
        public int currentTargetCount;
        public bool hasRandomTargets = true;
        public bool showNotification = true;

        [NonSerialized]
        protected List<QuestEventArgs> _workingEventArgs = new List<QuestEventArgs>();

        private QuestObjectivePresentation _objectivePresentation;

        public QuestObjectivePresentation objectivePresentation
        {
            get { return _objectivePresentation; }
            set
            {
                _objectivePresentation = value;
                // Links the presentation back to this objective, which its title and progress
                // read; a null value throws.
                value.questObjective = this;
            }
        }

        public virtual bool queuedLoot
        {
            get { return false; }
        }

        public virtual EnemyData.Tribe tribe
        {
            get { return EnemyData.Tribe.None; }
        }

        public virtual Location location
        {
            get { return null; }
        }

        public abstract void MakeObjectiveTargetsAvailable();

        internal abstract void HandleQuestEvent(QuestEventArgs questEventArg);

        internal void Activate()
        {
            // A completed objective stays inactive and gets no working copy.
            active = IsObjectiveAvailable();
            if (active)
            {
                _workingEventArgs = new List<QuestEventArgs>(questEventArgs);
                MakeObjectiveTargetsAvailable();
            }
        }

        protected virtual void OnQuestEventFired(QuestEventArgs questEventArg)
        {
            // The first working args with the same type and action is used; an unmatched event
            // counts nothing.
            var workingEventArg = _workingEventArgs.FirstOrDefault(e => e.CompareTo(questEventArg) == 0);
            if (workingEventArg == null)
            {
                return;
            }

            currentTargetCount++;
            // With random targets, each match counts and the args stay. Otherwise an args object
            // with eventFireCount 2 matches twice, then leaves the working list. The decrement
            // changes the object that questEventArgs also holds.
            if (!hasRandomTargets && --workingEventArg.eventFireCount <= 0)
            {
                _workingEventArgs.Remove(workingEventArg);
            }

            // Progress is reported before completion, so listeners still see the objective active.
            Hero.questManager.RaiseObjectiveProgress(this);

            if (showNotification)
            {
                ShowNotification();
            }

            if (currentTargetCount >= targetCount)
            {
                // Completion clears active, so the generic HandleQuestEvent drops any later event.
                MarkCompleted(true);
            }
        }

        public void MarkCompleted(bool completed)
        {
            this.completed = completed;
            active = false;

            // All configured args, not only the working list, so spent args also drop their
            // targets.
            foreach (var questEventArg in questEventArgs)
            {
                questEventArg.DespawnTargets();
            }
        }

        public virtual int GetProgress(out int total)
        {
            // Example: targetCount 2 after one match returns 1 with total 2.
            total = targetCount;
            return currentTargetCount;
        }

        public virtual void ShowNotification()
        {
            // Needs UIController.instance and objectivePresentation set.
            UIController.instance.CreateObjectiveNotification(objectivePresentation.GetProgressNotificationText(),
                GetNotificationCategories(), objectivePresentation.GetSpriteForQuestType());
        }

        public NotificationCategories GetNotificationCategories()
        {
            return NotificationCategories.Objective;
        }

        public virtual bool IsObjectiveAvailable()
        {
            return !completed;
        }
    }

    [Serializable]
    public abstract class QuestObjective<T> : QuestObjectiveAbs where T : QuestEventArgs
    {
        internal override void HandleQuestEvent(QuestEventArgs questEventArg)
        {
            if (active && questEventArg is T)
            {
                OnQuestEventFired(questEventArg);
            }
        }
    }
}
