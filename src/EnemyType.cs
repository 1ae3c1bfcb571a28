/// <summary>
/// Kind of enemy a formation spot spawns. Basic is the default of a new spot and spawns a plain
/// enemy plane, so it is the same value as EnemyPlane.
/// </summary>
public enum EnemyType
{
	Basic = 0,
	EnemyPlane = Basic,
	MidBoss,
	Boss,
}
