/*
 * Looks up in-app purchase rows by their stored nIdx field rather than by array position, and
 * builds lists of rows filtered by nItemType. Each lookup scans the whole table and returns the
 * first match, with -1, string.Empty or null as the miss value. The list builders return a new
 * list on each call, which is empty when nothing matches.
 */
using System.Collections.Generic;

public class IAPGameData
{
    private IAPInfoz infoz;

    public IAPGameData(IAPInfoz infoz)
    {
        this.infoz = infoz;
    }

    /// <summary>
    /// nIdx is a field on each row, so it need not equal the row's position, and duplicate nIdx
    /// values resolve to the earliest row.
    /// </summary>
    public IAPInfozData GetIAPInfozData(int idx)
    {
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i].nIdx == idx)
            {
                return this.infoz.dataArray[i];
            }
        }
        return null;
    }

    public string GetItemName(int idx)
    {
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i].nIdx == idx)
            {
                return this.infoz.dataArray[i].szItemName;
            }
        }
        return string.Empty;
    }

    public int GetItemType(int idx)
    {
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i].nIdx == idx)
            {
                return this.infoz.dataArray[i].nItemType;
            }
        }
        return -1;
    }

    public int GetValue(int idx)
    {
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i].nIdx == idx)
            {
                return this.infoz.dataArray[i].nValue;
            }
        }
        return -1;
    }

    public int GetPrice(int idx)
    {
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i].nIdx == idx)
            {
                return this.infoz.dataArray[i].nNeedCash;
            }
        }
        return -1;
    }

    public List<IAPInfozData> CashInfoz()
    {
        List<IAPInfozData> list = new List<IAPInfozData>();
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            // Keeps rows with item type 3 whose nUsed is 2 or 99, the same nUsed filter
            // GhemGameData applies to its table.
            if (this.infoz.dataArray[i].nItemType == 3)
            {
                if (this.infoz.dataArray[i].nUsed == 2 || this.infoz.dataArray[i].nUsed == 99)
                {
                    list.Add(this.infoz.dataArray[i]);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Matches szAndroidKey with ordinal string equality and returns the first matching row, or
    /// null.
    /// </summary>
    public IAPInfozData GetIAPByAndroidKey(string androidKey)
    {
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i].szAndroidKey == androidKey)
            {
                return this.infoz.dataArray[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Item types 27, 28, 29 and 30 feed this method, MonthPackageInfoz, TheFirstTimePackageInfoz
    /// and StartPackageInfoz, matching ItemGameData.MonthlyPayment, PackageItem, Type.FirstOneTime
    /// and Type.StartPackage. Of these four, only MonthPackageInfoz also filters on nUsed, and it
    /// keeps rows where nUsed is 1.
    /// </summary>
    public List<IAPInfozData> MonthlyFixedPackageInfoz()
    {
        List<IAPInfozData> list = new List<IAPInfozData>();
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i].nItemType == 27)
            {
                list.Add(this.infoz.dataArray[i]);
            }
        }
        return list;
    }

    public List<IAPInfozData> MonthPackageInfoz()
    {
        List<IAPInfozData> list = new List<IAPInfozData>();
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i].nItemType == 28 && this.infoz.dataArray[i].nUsed == 1)
            {
                list.Add(this.infoz.dataArray[i]);
            }
        }
        return list;
    }

    public List<IAPInfozData> TheFirstTimePackageInfoz()
    {
        List<IAPInfozData> list = new List<IAPInfozData>();
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i].nItemType == 29)
            {
                list.Add(this.infoz.dataArray[i]);
            }
        }
        return list;
    }

    public List<IAPInfozData> StartPackageInfoz()
    {
        List<IAPInfozData> list = new List<IAPInfozData>();
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i].nItemType == 30)
            {
                list.Add(this.infoz.dataArray[i]);
            }
        }
        return list;
    }
}
