/// <summary>
/// What a boss part's launcher fires for one entry of its schedule.
/// </summary>
public enum BossBulletPatternType
{
	Bullet,
	Laser,
}
