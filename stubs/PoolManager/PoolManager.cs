// Stand-in for PoolManager (PathologicalGames.PoolManager): a working replacement; Pools holds every live SpawnPool.
namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }
}
