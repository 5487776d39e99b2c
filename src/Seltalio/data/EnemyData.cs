/*
 * Enemy tribes and attack types, plus the normal or corrupted state used by tribal entities and
 * objective text.
 */
namespace Seltalio.data
{
    public class EnemyData
    {
        public enum Tribe
        {
            None,
            Orcs,
            Undead,
            Demons,
        }

        public enum EnemyType
        {
            Any,
            Melee,
            Ranged,
        }
    }

    public enum CorruptionState
    {
        Normal,
        Corrupted,
    }
}
