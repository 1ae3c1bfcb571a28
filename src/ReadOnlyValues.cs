/// <summary>
/// Pool names of the in-game scene and other fixed values.
/// </summary>
public static class ReadOnlyValues
{
    public const string BULLET_POOL_NAME = "Bullets";
    public const string ENEMY_POOL_NAME = "Enemies";
    public const string ITEM_POOL_NAME = "Items";
    public const string SKILL_POOL_NAME = "Skills";
    public const string SHADOW_POOL_NAME = "Shadows";

    /// <summary>
    /// Last challenge stage; the same as GlobalVariables.ChallengeStageEnd.
    /// </summary>
    public const int MaxChallengeStage = GlobalVariables.ChallengeStageEnd;
}
