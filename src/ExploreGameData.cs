using UnityEngine;

/// <summary>
/// Exploration areas are looked up by array position, one per area button.
/// </summary>
public class ExploreGameData
{
    private ExploreInfoz infoz;

    public ExploreGameData(ExploreInfoz infoz)
    {
        this.infoz = infoz;
    }

    public ExploreInfozData GetExplore(int idx)
    {
        // Out-of-range positions give null rather than throwing.
        if (idx < 0 || idx >= infoz.dataArray.Length)
        {
            return null;
        }
        return infoz.dataArray[idx];
    }
}
