/// <summary>
/// Translates between product indexes and product codes in an IAPNStoreInfoz table, returning the
/// matching value from the first row that fits.
/// </summary>
public class IAPNStoreGameData
{
    private IAPNStoreInfoz infoz;

    public IAPNStoreGameData(IAPNStoreInfoz infoz)
    {
        this.infoz = infoz;
    }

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

    /// <summary>
    /// Returns the nIdx of the first row whose szIAPCode equals productCode, or -1 when none does.
    /// </summary>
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
}
