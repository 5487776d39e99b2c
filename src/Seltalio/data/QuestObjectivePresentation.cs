/*
 * Turns an objective into display text. Subclasses supply the title, and progress shows as
 * "current/total" or, for notifications, "(current/total)". Translate picks one of four English
 * forms by corruption and count.
 */
using System;
using Seltalio.Common.Extensions;
using Seltalio.data.strings;
using UnityEngine;

namespace Seltalio.data
{
    public enum ProgressTemplate
    {
        ProgressBar,
        Title,
    }

    [Serializable]
    public abstract class QuestObjectivePresentation
    {
        [NonSerialized]
        public QuestObjectiveAbs questObjective;

        public string title
        {
            get { return GetComputedTitle(); }
        }

        protected abstract string GetComputedTitle();

        public virtual string GetProgressText(ProgressTemplate template = ProgressTemplate.ProgressBar)
        {
            int total;
            // The presentation must already be assigned to an objective through its
            // objectivePresentation setter.
            var progress = questObjective.GetProgress(out total);
            return string.Format(GetProgressTemplate(template), progress, total);
        }

        public string GetProgressTemplate(ProgressTemplate template)
        {
            return template == ProgressTemplate.Title ? "({0}/{1})" : "{0}/{1}";
        }

        public string GetProgressNotificationText()
        {
            // Example: title "Close 2 rifts" at 1 of 2 gives "Close 2 rifts (1/2)".
            return title + " " + GetProgressText(ProgressTemplate.Title);
        }

        public Sprite GetSpriteForQuestType()
        {
            // Resources.Load returns null when no sprite bears the objective's type name.
            return Resources.Load<Sprite>("QuestIcons/" + questObjective.GetType().Name);
        }

        protected string Translate(string key, CorruptionState corruptionState, int count, params object[] args)
        {
            var forms = StringKeys.english[key];
            // Example: corrupted with count 3 picks index 3, normal with count 1 picks index 0; an
            // unknown key throws KeyNotFoundException.
            return forms[(corruptionState == CorruptionState.Corrupted ? 2 : 0) + (count > 1 ? 1 : 0)].Populate(args);
        }
    }

    [Serializable]
    public abstract class MainQuestObjectivePresentation : QuestObjectivePresentation
    {
    }

    [Serializable]
    public abstract class MissionQuestObjectivePresentation : QuestObjectivePresentation
    {
    }
}
