/// <summary>
/// Names of the object pools. Each name is the pool's key and also the name of the container
/// object its members sit under (CircleInfo compares its parent's name with GetCirclePool).
/// </summary>
public static class PoolConfig
{
    public const string R_BullePool = "BulletPool";
    public const string R_ObstacleOnePool = "ObstacleOnePool";
    public const string R_ObstacleTwoPool = "ObstacleTwoPool";
    public const string R_ObstacleThreePool = "ObstacleThreePool";
    public const string R_ObstacleFourPool = "ObstacleFourPool";
    public const string R_DiamondPool = "DiamondPool";
    public const string R_CircleOnePool = "CircleOnePool";
    public const string R_CircleTwoPool = "CircleTwoPool";
    public const string R_CircleThreePool = "CircleThreePool";
    public const string R_CircleFourPool = "CircleFourPool";
    public const string R_LevelObjPool = "LevelObjPool";
    public const string R_BallPool = "BallPool";
    public const string R_PowerPool = "PowerPool";
    public const string R_PowerHitPool = "PowHitPool";
    public const string R_HitEffectPool = "HitEffectPool";
    public const string R_BlackHolePool = "BlackHolePool";
    public const string R_LittleDiamondPool = "LittleDiamondPool";
    public const string R_CycleHitPool = "CycleHitPool";

    private static readonly string[] CirclePools = { R_CircleOnePool, R_CircleTwoPool, R_CircleThreePool, R_CircleFourPool };
    private static readonly string[] ObstaclePools = { R_ObstacleOnePool, R_ObstacleTwoPool, R_ObstacleThreePool, R_ObstacleFourPool };

    /// <summary>
    /// Ring-piece pool of a ring, counted from 0 (LevelModel.CurCycle).
    /// </summary>
    public static string GetCirclePool(int cycle)
    {
        return CirclePools[cycle];
    }

    /// <summary>
    /// Obstacle pool of a ring, counted from 1 (the ring number in the level data).
    /// </summary>
    public static string GetObstaclePool(int ring)
    {
        return ObstaclePools[ring - 1];
    }
}
