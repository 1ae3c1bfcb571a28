/// <summary>
/// Holds the boss cut scene table; nothing reads rows from it yet.
/// </summary>
public class BossCutSceneGameData
{
    private BossCutSceneInfoz infoz;

    public BossCutSceneGameData(BossCutSceneInfoz infoz)
    {
        this.infoz = infoz;
    }
}
