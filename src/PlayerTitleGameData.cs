/*
 * Exposes player title rows by array position; Size is the row count, and any index outside 0 to
 * Size minus 1 yields null.
 */
using UnityEngine;

public class PlayerTitleGameData
{
    private PlayerTitleInfoz infoz;

    public int Size { get { return infoz.dataArray.Length; } }
    public PlayerTitleGameData(PlayerTitleInfoz infoz)
    {
        this.infoz = infoz;
    }

    public PlayerTitleInfozData GetPlayerTitle(int idx)
    {
        if (idx >= 0 && idx < Size)
        {
            return infoz.dataArray[idx];
        }
        else
        {
            return null;
        }
    }
}
