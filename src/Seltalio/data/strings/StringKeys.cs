/*
 * Quest objective text keys and their English forms, which QuestObjectivePresentation.Translate
 * reads by key and form index.
 */
using System.Collections.Generic;

namespace Seltalio.data.strings
{
    public static class StringKeys
    {
        public static class QuestObjective
        {
            public const string RiftObjective_DestroyRift = "RiftObjective_DestroyRift";
            /// <summary>
            /// The dungeon forms take {1} for the dungeon name and {0} for the count; singular
            /// forms omit {0}.
            /// </summary>
            public const string RiftObjective_RiftDungeon = "RiftObjective_RiftDungeon";
            /// <summary>
            /// Mission forms put the count in {0} and write "a" for one.
            /// </summary>
            public const string RiftObjective_DestroyRift_mission = "RiftObjective_DestroyRift_mission";
        }

        // Per key: singular, plural, corrupted singular, corrupted plural.
        public static readonly Dictionary<string, string[]> english = new Dictionary<string, string[]>
        {
            { QuestObjective.RiftObjective_DestroyRift, new[] { "Close the rift", "Close the rifts", "Close the corrupted rift", "Close the corrupted rifts" } },
            { QuestObjective.RiftObjective_RiftDungeon, new[] { "Clear the {1} of its rift", "Clear the {1} of its {0} rifts", "Clear the {1} of its corrupted rift", "Clear the {1} of its {0} corrupted rifts" } },
            { QuestObjective.RiftObjective_DestroyRift_mission, new[] { "Close a rift", "Close {0} rifts", "Close a corrupted rift", "Close {0} corrupted rifts" } },
        };
    }
}
