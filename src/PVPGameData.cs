/*
 * Returns the PVP table row at a given array position, or null when the position is outside the
 * array.
 */
using UnityEngine;

public class PVPGameData
{
    private PVPInfoz infoz;

    public PVPGameData(PVPInfoz infoz)
    {
        this.infoz = infoz;
    }

    public PVPInfozData GetPVPData(int idx)
    {
        if (idx < 0 || idx >= infoz.dataArray.Length)
        {
            return null;
        }
        return infoz.dataArray[idx];
    }
}
