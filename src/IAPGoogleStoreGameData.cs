/*
 * Maps between numeric product indexes and product codes in an IAPGoogleStoreInfoz table, the same
 * way the Amazon store wrapper does, and lists usable codes.
 */
using System.Collections.Generic;

public class IAPGoogleStoreGameData
{
    private IAPGoogleStoreInfoz infoz;

    public IAPGoogleStoreGameData(IAPGoogleStoreInfoz infoz)
    {
        this.infoz = infoz;
    }

    /// <summary>
    /// The first row with a matching nIdx wins. A miss gives string.Empty here, while a miss in
    /// GetIndexFromProductCode gives -1.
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
            // Codes that are null, empty, "-" or "N/A" are left out; the rest keep table order,
            // duplicates included.
            if (!string.IsNullOrEmpty(this.infoz.dataArray[i].szIAPCode) && !(this.infoz.dataArray[i].szIAPCode == "-") && !(this.infoz.dataArray[i].szIAPCode == "N/A"))
            {
                list.Add(this.infoz.dataArray[i].szIAPCode);
            }
        }
        return list;
    }
}
