/// <summary>
/// Tags compared with collider.tag.
/// </summary>
public static class TagHelper
{
    public const string PlayerTag = "Player";
    public const string EnemyTag = "Enemy";
    public const string BulletTag = "Bullet";
    public const string EnemyBulletTag = "EnemyBullet";
}
