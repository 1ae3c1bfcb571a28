/// <summary>
/// Resolves product codes from an IAPOneStoreInfoz table to product indexes, then passes that nIdx
/// to GameData.iaps to read a purchase row's value, item type, name or the whole row. Each lookup
/// takes the first row whose code matches. A code not in this table gives -1, string.Empty or null
/// without calling GameData.iaps.
/// </summary>
public class IAPOneStoreGameData
{
    private IAPOneStoreInfoz infoz;

    public IAPOneStoreGameData(IAPOneStoreInfoz infoz)
    {
        this.infoz = infoz;
    }

    /// <summary>
    /// Returns szIAPCode of the first row with a matching nIdx, or string.Empty.
    /// </summary>
    public string GetProductCode(int idx)
    {
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i].nIdx == idx)
            {
                return this.infoz.dataArray[i].szIAPCode;
            }
        }
        return string.Empty;
    }

    public int GetIndexFromProductCode(string productCode)
    {
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i].szIAPCode == productCode)
            {
                return this.infoz.dataArray[i].nIdx;
            }
        }
        return -1;
    }

    /// <summary>
    /// There are two lookups here. Once the code is found in this table, the result depends
    /// entirely on what GameData.iaps returns for that row's nIdx.
    /// </summary>
    public int GetValueFromProductCode(string productCode)
    {
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i].szIAPCode == productCode)
            {
                return GameData.iaps.GetValue(this.infoz.dataArray[i].nIdx);
            }
        }
        return -1;
    }

    public int GetItemTypeFromProductCode(string productCode)
    {
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i].szIAPCode == productCode)
            {
                return GameData.iaps.GetItemType(this.infoz.dataArray[i].nIdx);
            }
        }
        return -1;
    }

    public string GetItemNameFromProductCode(string productCode)
    {
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i].szIAPCode == productCode)
            {
                return GameData.iaps.GetItemName(this.infoz.dataArray[i].nIdx);
            }
        }
        return string.Empty;
    }

    public IAPInfozData GetIAPInfozDataFromProductCode(string productCode)
    {
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            if (this.infoz.dataArray[i].szIAPCode == productCode)
            {
                return GameData.iaps.GetIAPInfozData(this.infoz.dataArray[i].nIdx);
            }
        }
        return null;
    }
}
