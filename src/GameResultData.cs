/*
 * Plain record of one mission's outcome: whether it was cleared, which mission it was, the grade,
 * ghem and experience before and gained, and ghem from play.
 */
using UnityEngine;

public class GameResultData
{
    public MissionType missionType;
    public int missionIdx;
    public string missionName;
    public int prevGhem;
    public int gainGhem;
    public int prevExp;
    public int gainExp;

    // added for result acheivement
    public int playGhem;
    public int grade;

    public bool clear;

    /// <summary>
    /// Arguments are copied one-to-one into fields. In the parameter order, each previous value
    /// comes before its gained value.
    /// </summary>
    public GameResultData(
        bool clear,
        MissionType missionType,
        int missionIdx,
        string missionName,
        int grade,
        int prevGhem,
        int gainGhem,
        int playGhem,
        int prevExp,
        int gainExp)
    {
        this.clear = clear;

        this.missionType = missionType;
        this.missionIdx = missionIdx;
        this.missionName = missionName;

        this.grade = grade;

        this.gainGhem = gainGhem;
        this.prevGhem = prevGhem;
        this.playGhem = playGhem;

        this.gainExp = gainExp;
        this.prevExp = prevExp;
    }
}
