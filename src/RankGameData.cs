/*
 * Converts experience to rank, and rank to per-rank limits, using the rank table.
 */
using UnityEngine;

public class RankGameData
{
    private RankInfoz infoz;

    /// <summary>
    /// The last row's nRank is treated as the top rank.
    /// </summary>
    public int RankMax { get { return infoz.dataArray[infoz.dataArray.Length - 1].nRank; } }

    public RankGameData(RankInfoz infoz)
    {
        this.infoz = infoz;
    }

    public int GetRank(int exp)
    {
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            // Experience 0 returns rank 1 on the first pass through the loop.
            if (exp == 0)
            {
                return 1;
            }
            // The rank is one less than that of the first row whose total exp exceeds exp: with
            // total exps 0, 100 and 250 for ranks 1, 2 and 3, exp 120 gives rank 2, and exp past
            // every row gives RankMax.
            if (infoz.dataArray[i].nTotalExp > exp)
            {
                return infoz.dataArray[i].nRank - 1;
            }
        }
        return RankMax;
    }

    public int GetExp(int rank)
    {
        // rank is used directly as an array position, not matched against nRank, so an
        // out-of-range rank throws.
        return infoz.dataArray[rank].nTotalExp;
    }

    public int GetNeedExp(int rank)
    {
        // The last row has no next step, so 0 is returned there.
        if (rank + 1 >= infoz.dataArray.Length)
        {
            return 0;
        }
        return infoz.dataArray[rank + 1].nNeedExp;
    }

    public int GetMaxStamina(int rank)
    {
        return infoz.dataArray[rank].nMaxSTP;
    }

    public int GetMaxCard(int rank)
    {
        return infoz.dataArray[rank].nMaxHaveCard;
    }

    public int GetMaxFriend(int rank)
    {
        return infoz.dataArray[rank].nMaxHaveBuddy;
    }

    public int GetMaxFP(int rank)
    {
        return infoz.dataArray[rank].nRankFP;
    }
}
