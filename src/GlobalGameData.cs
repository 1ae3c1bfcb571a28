/// <summary>
/// Exposes global game settings from one row of a GlobalInfo table, and the constructor picks that
/// row once from GlobalVariables.areaCode. Every property reads the same row through areaIdx, so
/// all settings come from a single area's row.
/// </summary>
public class GlobalGameData
{
    private GlobalInfo info;

    /// <summary>
    /// The constructor chooses this row position and nothing else in the class changes it; it
    /// defaults to 0.
    /// </summary>
    private int areaIdx;

    public GlobalGameData(GlobalInfo info)
    {
        this.info = info;
        // KR uses row 0. JP uses row 1 when the table has at least two rows and row 0 otherwise.
        // Any other area code leaves areaIdx at its default of 0.
        if (GlobalVariables.areaCode == AreaCode.KR)
        {
            this.areaIdx = 0;
        }
        else if (GlobalVariables.areaCode == AreaCode.JP)
        {
            if (info.dataArray.Length >= 2)
            {
                this.areaIdx = 1;
            }
            else
            {
                this.areaIdx = 0;
            }
        }
    }

    public int InfozVersion
    {
        get
        {
            // Each property indexes dataArray directly on every call, with no caching or
            // conversion, so the table needs at least one row.
            return this.info.dataArray[this.areaIdx].nInfozVersion;
        }
    }

    public int ActiveSkillCoolTime
    {
        get
        {
            return this.info.dataArray[this.areaIdx].nActiveSkillCooltime;
        }
    }

    public long FriendHelpCooltimeTick
    {
        get
        {
            return this.info.dataArray[this.areaIdx].nFriendHelpCooltimeTick;
        }
    }

    public int StaminaChargeTick
    {
        get
        {
            return this.info.dataArray[this.areaIdx].nSTPChargeTick;
        }
    }

    public int StaminaChargeNum
    {
        get
        {
            return this.info.dataArray[this.areaIdx].nSTPCharge;
        }
    }

    public int ChallengeResetCash
    {
        get
        {
            return this.info.dataArray[this.areaIdx].nChallengeResetCash;
        }
    }

    public int FireBeginCardInfoIdx
    {
        get
        {
            return this.info.dataArray[this.areaIdx].nFireBeginCardInfoIdx4;
        }
    }

    public int WaterBeginCardInfoIdx
    {
        get
        {
            return this.info.dataArray[this.areaIdx].nWaterBeginCardInfoIdx4;
        }
    }

    public int TreeBeginCardInfoIdx
    {
        get
        {
            return this.info.dataArray[this.areaIdx].nTreeBeginCardInfoIdx4;
        }
    }

    public int GirlCooltimeTick
    {
        get
        {
            return this.info.dataArray[this.areaIdx].nGirlCooltimeTick;
        }
    }

    public int MaxVIPLevel
    {
        get
        {
            return this.info.dataArray[this.areaIdx].nMaxVIPLevel;
        }
    }

    public int UseBuddyHelpGhem
    {
        get
        {
            return this.info.dataArray[this.areaIdx].nUseBuddyHelpGhem;
        }
    }

    public int UseBuddyHelpCash
    {
        get
        {
            return this.info.dataArray[this.areaIdx].nUseBuddyHelpCash;
        }
    }

    public int MaxOperationBaseRewardCnt
    {
        get
        {
            return this.info.dataArray[this.areaIdx].nMaxOperationBaseRewardCnt;
        }
    }

    public int OperationBaseChargeTick
    {
        get
        {
            return this.info.dataArray[this.areaIdx].nOperationBaseChargeTick;
        }
    }
}
