/*
 * Replaces an asset name with a value read from an InfozBranch table, and returns the name
 * unchanged when the table or its rows are null or no key matches.
 */
using System;
using UnityEngine;

public class InfozBranchGameData
{
    private InfozBranch infoz;

    public InfozBranchGameData(InfozBranch aInfoz)
    {
        this.infoz = aInfoz;
    }

    public string GetBranchedAssetName(string assetName)
    {
        if (this.infoz == null || this.infoz.dataArray == null)
        {
            return assetName;
        }
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            // Both sides are trimmed before comparing, and the returned szJP_Google value is
            // trimmed too, so leading or trailing spaces in either column do not block a match.
            if (this.infoz.dataArray[i].szKey.Trim() == assetName.Trim())
            {
                string text = this.infoz.dataArray[i].szJP_Google.Trim();
                DebugEx.Log("<color=#ffbb00>★★★ Infoz Branches: " + text + "</color>");
                return text;
            }
        }
        return assetName;
    }
}
