/*
 * Wraps a FavGirlDetailPresentInfoz table and returns, for one girl index, every row whose
 * nGirlIdx matches, in table order.
 */
using System.Collections.Generic;
using UnityEngine;

public class GirlDetailPresentGameData
{
    private FavGirlDetailPresentInfoz infoz;

    public GirlDetailPresentGameData(FavGirlDetailPresentInfoz infoz)
    {
        this.infoz = infoz;
    }

    public List<FavGirlDetailPresentInfozData> GetPresents(int girlIdx)
    {
        List<FavGirlDetailPresentInfozData> list = new List<FavGirlDetailPresentInfozData>();
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            FavGirlDetailPresentInfozData favGirlDetailPresentInfozData = this.infoz.dataArray[i];
            if (favGirlDetailPresentInfozData.nGirlIdx == girlIdx)
            {
                list.Add(favGirlDetailPresentInfozData);
            }
        }
        // A girl index with no rows yields an empty list, never null, and each call builds a new
        // list.
        return list;
    }
}
