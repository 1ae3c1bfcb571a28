/*
 * Maps between numeric product indexes and product codes in an IAPAmazonStoreInfoz table, and
 * lists every usable product code.
 */
using System.Collections.Generic;

public class IAPAmazonStoreGameData
{
    private IAPAmazonStoreInfoz infoz;

    public IAPAmazonStoreGameData(IAPAmazonStoreInfoz infoz)
    {
        this.infoz = infoz;
    }

    /// <summary>
    /// Returns szIAPCode of the first row whose nIdx matches, or string.Empty when none does.
    /// GetIndexFromProductCode does the reverse and returns -1 on a miss.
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

    public List<string> GetProductList()
    {
        List<string> list = new List<string>();
        for (int i = 0; i < this.infoz.dataArray.Length; i++)
        {
            // Skips codes that are null, empty, "-" or "N/A". The rest are kept in table order,
            // duplicates included.
            if (!string.IsNullOrEmpty(this.infoz.dataArray[i].szIAPCode) && !(this.infoz.dataArray[i].szIAPCode == "-") && !(this.infoz.dataArray[i].szIAPCode == "N/A"))
            {
                list.Add(this.infoz.dataArray[i].szIAPCode);
            }
        }
        return list;
    }
}
