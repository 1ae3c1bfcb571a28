
/// <summary>
/// Builds a filtered copy of a GhemInfoz table at construction, keeping only rows whose nUsed is 2
/// or 99, and then serves those rows by position with a bounds-checked lookup.
/// </summary>
public class GhemGameData
{
    private GhemInfoz infoz = new GhemInfoz();

    public GhemGameData(GhemInfoz aInfoz)
    {
        int num = 0;
        int b = 0;
        while (b < aInfoz.dataArray.Length)
        {
            if (aInfoz.dataArray[b].nUsed == 2 || aInfoz.dataArray[b].nUsed == 99)
            {
                num++;
            }
            b += 1;
        }
        // The first pass only counts matching rows so this array can be sized exactly; the second
        // pass applies the same filter to fill it in source order.
        this.infoz.dataArray = new GhemInfozData[num];
        num = 0;
        int b2 = 0;
        while (b2 < aInfoz.dataArray.Length)
        {
            if (aInfoz.dataArray[b2].nUsed == 2 || aInfoz.dataArray[b2].nUsed == 99)
            {
                this.infoz.dataArray[num++] = aInfoz.dataArray[b2];
            }
            b2 += 1;
        }
    }

    public int Size
    {
        get
        {
            return this.infoz.dataArray.Length;
        }
    }

    public GhemInfozData GetGhemInfo(int idx)
    {
        // Positions refer to the filtered array, not the source table, and any position outside 0
        // to Size - 1 returns null.
        if (idx < 0 || idx >= this.Size)
        {
            return null;
        }
        return this.infoz.dataArray[idx];
    }
}
