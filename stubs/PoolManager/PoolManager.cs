// Stand-in for the pooling package's PoolManager: the pools of the scene, by name.
using System.Collections.Generic;

public static class PoolManager
{
    /// <summary>Every SpawnPool of the scene under its poolName; a pool adds itself in Awake.</summary>
    public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
}
