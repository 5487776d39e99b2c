/*
 * Keeps unlocked feature ids in an in-memory set; an id is unlocked only while present, and
 * setting the same state again changes nothing.
 */
using System.Collections.Generic;

namespace Seltalio.data
{
    public static class FeatureUnlockSystem
    {
        private static readonly HashSet<string> _unlockedFeatures = new HashSet<string>();

        public static bool IsGameFeatureUnlocked(string featureId)
        {
            return _unlockedFeatures.Contains(featureId);
        }

        public static void SetGameFeatureUnlocked(string featureId, bool unlocked)
        {
            if (unlocked)
            {
                _unlockedFeatures.Add(featureId);
            }
            else
            {
                _unlockedFeatures.Remove(featureId);
            }
        }
    }
}
