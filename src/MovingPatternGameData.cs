/*
 * Gives bounds-checked access to moving pattern rows by array position, returning null for a
 * negative or too-large index.
 */
using UnityEngine;

public class MovingPatternGameData
{
    private MovingPatternInfoz infoz;

    public int Size { get { return infoz.dataArray.Length; } }

    public MovingPatternGameData(MovingPatternInfoz infoz)
    {
        this.infoz = infoz;
    }

    public MovingPatternInfozData GetMovingPattern(int idx)
    {
        if (idx < 0 || idx >= Size)
        {
            return null;
        }
        return infoz.dataArray[idx];
    }
}
