/*
 * Dungeon sizes and their display names.
 */
namespace Seltalio.data
{
    public class DungeonData
    {
        public enum DungeonSize
        {
            Small,
            Medium,
            Large,
        }

        /// <summary>
        /// Example: Demons, Large, 2 gives "Demons large dungeons"; count 1 or less is singular,
        /// and Tribe.None drops the tribe.
        /// </summary>
        public static string GetDisplayNameForTribe(EnemyData.Tribe tribe, DungeonSize size, int count)
        {
            var displayName = size.ToString().ToLower() + (count > 1 ? " dungeons" : " dungeon");
            return tribe == EnemyData.Tribe.None ? displayName : tribe + " " + displayName;
        }
    }
}
