/*
 * Maps a raw favor amount to a grade using a table whose rows each give a grade and the minimum
 * favor that reaches it. GetGrade returns the whole grade, and GetGradeExp adds the fraction of
 * the way to the next row's minimum. Both compare each row with the one after it, so the last row
 * acts only as the top grade.
 */
using UnityEngine;

public class GirlFavorabilityGameData
{
    private FavGirlFavorabilityInfoz infoz;

    public GirlFavorabilityGameData(FavGirlFavorabilityInfoz infoz)
    {
        this.infoz = infoz;
    }

    public int Grademax
    {
        get
        {
            // Reads the last row, so the table needs at least one row, and its final row sets both
            // the top grade and FavorMax.
            return this.infoz.dataArray[this.infoz.dataArray.Length - 1].nFavorGrade;
        }
    }

    public int FavorMax
    {
        get
        {
            return this.infoz.dataArray[this.infoz.dataArray.Length - 1].nMaxFavorability;
        }
    }

    public int GetGrade(int favor)
    {
        if (favor < 0)
        {
            return 0;
        }
        // Each row spans from its own nMinFavorability up to, but not including, the next row's. A
        // negative favor returns 0 before any search.
        for (int i = 0; i < this.infoz.dataArray.Length - 1; i++)
        {
            FavGirlFavorabilityInfozData favGirlFavorabilityInfozData = this.infoz.dataArray[i];
            FavGirlFavorabilityInfozData favGirlFavorabilityInfozData2 = this.infoz.dataArray[i + 1];
            if (favGirlFavorabilityInfozData.nMinFavorability <= favor && favor < favGirlFavorabilityInfozData2.nMinFavorability)
            {
                return favGirlFavorabilityInfozData.nFavorGrade;
            }
        }
        return this.Grademax;
    }

    public float GetGradeExp(int favor)
    {
        if (favor < 0)
        {
            return 0f;
        }
        for (int i = 0; i < this.infoz.dataArray.Length - 1; i++)
        {
            FavGirlFavorabilityInfozData favGirlFavorabilityInfozData = this.infoz.dataArray[i];
            FavGirlFavorabilityInfozData favGirlFavorabilityInfozData2 = this.infoz.dataArray[i + 1];
            if (favGirlFavorabilityInfozData.nMinFavorability <= favor && favor < favGirlFavorabilityInfozData2.nMinFavorability)
            {
                // For example, a row with grade 2 and minimum 100, followed by a row with minimum
                // 250, turns favor 160 into 2 + 60 / 150 = 2.4.
                return favGirlFavorabilityInfozData.nFavorGrade + (float)(favor - favGirlFavorabilityInfozData.nMinFavorability) / (float)(favGirlFavorabilityInfozData2.nMinFavorability - favGirlFavorabilityInfozData.nMinFavorability);
            }
        }
        // The fallback is the top grade.
        return this.Grademax;
    }
}
