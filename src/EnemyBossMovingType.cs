/// <summary>
/// Movement of a boss phase: patrol along its spots, or keep the previous phase's movement.
/// </summary>
public enum EnemyBossMovingType
{
	Patrol,
	KeepPrev,
}
