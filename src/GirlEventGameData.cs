/*
 * Gives per-girl event and script tables, each stored as its own infoz asset named from the girl
 * index and loaded through ResourceManager from GameData.infozBundleName. GetEventInfoz and
 * GetScriptInfoz cache each loaded table by girl index. The three event queries instead load the
 * event table on every call and filter its rows by nType and an inclusive favor-grade range. The
 * location and gift queries also check a try count and a location or present index. AvailableGirls
 * is a fixed list filled in the constructor.
 */
using System.Collections.Generic;
using UnityEngine;

public class GirlEventGameData
{
    private Dictionary<int, GirlEventInfoz> girlEvents = new Dictionary<int, GirlEventInfoz>();

    private Dictionary<int, GirlScriptInfoz> girlScripts = new Dictionary<int, GirlScriptInfoz>();

    public GirlEventGameData()
    {
        // The list is filled only here, and its setter is private, so only this class can replace
        // it.
        this.AvailableGirls = new List<int>();
        this.AvailableGirls.Add(2);
        this.AvailableGirls.Add(5);
        this.AvailableGirls.Add(20);
        this.AvailableGirls.Add(21);
        this.AvailableGirls.Add(23);
        this.AvailableGirls.Add(26);
        this.AvailableGirls.Add(27);
        this.AvailableGirls.Add(38);
    }

    /// <summary>
    /// {0:000} pads the index to three digits, so girl 5 loads Girl_005_EventInfoz and girl 38
    /// loads Girl_038_EventInfoz.
    /// </summary>
    private static string eventInfozFormat = "Girl_{0:000}_EventInfoz";

    private static string scriptInfozFormat = "Girl_{0:000}_ScriptInfoz";

    public List<int> AvailableGirls
    {
        get;
        private set;
    }

    /// <summary>
    /// The first call for a girl loads and stores the table, and later calls return the stored one.
    /// A load that yields null is stored too, so later calls return null without loading again.
    /// </summary>
    public GirlEventInfoz GetEventInfoz(int girlIdx)
    {
        if (this.girlEvents.ContainsKey(girlIdx))
        {
            return this.girlEvents[girlIdx];
        }
        GirlEventInfoz girlEventInfoz = GirlEventGameData.LoadGirlEventInfoz(girlIdx);
        this.girlEvents.Add(girlIdx, girlEventInfoz);
        return girlEventInfoz;
    }

    public GirlScriptInfoz GetScriptInfoz(int girlIdx)
    {
        if (this.girlScripts.ContainsKey(girlIdx))
        {
            return this.girlScripts[girlIdx];
        }
        GirlScriptInfoz girlScriptInfoz = GirlEventGameData.LoadGirlScriptInfoz(girlIdx);
        this.girlScripts.Add(girlIdx, girlScriptInfoz);
        return girlScriptInfoz;
    }

    /// <summary>
    /// Returns the first row, in table order, with nType 2, favorGrade within nConditionFavorMin to
    /// nConditionFavorMax inclusive, a matching try count and nBackground equal to locationIdx. It
    /// returns null when no row matches or the table fails to load. The table is loaded here
    /// directly, not through the girlEvents cache.
    /// </summary>
    public GirlEventInfozData GetEventForLocation(int girlIdx, int favorGrade, int count, int locationIdx)
    {
        GirlEventInfoz girlEventInfoz = GirlEventGameData.LoadGirlEventInfoz(girlIdx);
        if (girlEventInfoz == null)
        {
            return null;
        }
        for (int i = 0; i < girlEventInfoz.dataArray.Length; i++)
        {
            GirlEventInfozData girlEventInfozData = girlEventInfoz.dataArray[i];
            if (girlEventInfozData.nType == 2 && girlEventInfozData.nConditionFavorMin <= favorGrade && favorGrade <= girlEventInfozData.nConditionFavorMax)
            {
                // A non-positive nTryCount matches any count; otherwise it must equal count + 1,
                // so a row with nTryCount 3 matches only when count is 2.
                if (girlEventInfozData.nTryCount <= 0 || girlEventInfozData.nTryCount == count + 1)
                {
                    if (locationIdx == girlEventInfozData.nBackground)
                    {
                        return girlEventInfozData;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Uses the same rules as GetEventForLocation, but for rows with nType 0, and compares
    /// nPresentIdx against giftIdx.
    /// </summary>
    public GirlEventInfozData GetEventForGift(int girlIdx, int favorGrade, int count, int giftIdx)
    {
        GirlEventInfoz girlEventInfoz = GirlEventGameData.LoadGirlEventInfoz(girlIdx);
        if (girlEventInfoz == null)
        {
            return null;
        }
        for (int i = 0; i < girlEventInfoz.dataArray.Length; i++)
        {
            GirlEventInfozData girlEventInfozData = girlEventInfoz.dataArray[i];
            if (girlEventInfozData.nType == 0 && girlEventInfozData.nConditionFavorMin <= favorGrade && favorGrade <= girlEventInfozData.nConditionFavorMax)
            {
                if (girlEventInfozData.nTryCount <= 0 || girlEventInfozData.nTryCount == count + 1)
                {
                    if (giftIdx == girlEventInfozData.nPresentIdx)
                    {
                        return girlEventInfozData;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Collects every row with nType 1 whose favor range holds favorGrade, with no try-count check.
    /// A failed load gives an empty list rather than null.
    /// </summary>
    public List<GirlEventInfozData> GetEventForScenario(int girlIdx, int favorGrade)
    {
        GirlEventInfoz girlEventInfoz = GirlEventGameData.LoadGirlEventInfoz(girlIdx);
        List<GirlEventInfozData> list = new List<GirlEventInfozData>();
        if (girlEventInfoz == null)
        {
            return list;
        }
        for (int i = 0; i < girlEventInfoz.dataArray.Length; i++)
        {
            GirlEventInfozData girlEventInfozData = girlEventInfoz.dataArray[i];
            if (girlEventInfozData.nType == 1 && girlEventInfozData.nConditionFavorMin <= favorGrade && favorGrade <= girlEventInfozData.nConditionFavorMax)
            {
                list.Add(girlEventInfozData);
            }
        }
        return list;
    }

    private static GirlEventInfoz LoadGirlEventInfoz(int girlIdx)
    {
        // The as cast yields null when the asset is not a GirlEventInfoz, and the event queries
        // treat that null as no table.
        return ResourceManager.LoadInfozAsset(GameData.infozBundleName, string.Format(GirlEventGameData.eventInfozFormat, girlIdx)) as GirlEventInfoz;
    }

    private static GirlScriptInfoz LoadGirlScriptInfoz(int girlIdx)
    {
        return ResourceManager.LoadInfozAsset(GameData.infozBundleName, string.Format(GirlEventGameData.scriptInfozFormat, girlIdx)) as GirlScriptInfoz;
    }
}
