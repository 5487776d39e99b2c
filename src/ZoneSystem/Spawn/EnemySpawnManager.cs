namespace ZoneSystem.Spawn
{
    // Holds the enemy spawner's points; spawning the enemies themselves is outside this code.
    public class EnemySpawnManager : SpawnManagerGeneric<SpawnPoint>
    {
    }
}
