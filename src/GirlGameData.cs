/*
 * Wraps the girl table and returns girls by array position, with a helper that reads each girl's
 * voice file name.
 */
using UnityEngine;

public class GirlGameData
{
    private GirlInfoz infoz;

    public GirlGameData(GirlInfoz infoz)
    {
        this.infoz = infoz;
    }

    public int Size
    {
        get
        {
            return this.infoz.dataArray.Length;
        }
    }

    public GirlInfozData GetGirl(int idx)
    {
        if (idx < 0 || idx >= this.Size)
        {
            return null;
        }
        return this.infoz.dataArray[idx];
    }

    /// <summary>
    /// An out-of-range index gives string.Empty here rather than null.
    /// </summary>
    public string voiceFileName(int idx)
    {
        GirlInfozData girl = this.GetGirl(idx);
        if (girl == null)
        {
            return string.Empty;
        }
        return girl.szVoiceFileName;
    }
}
