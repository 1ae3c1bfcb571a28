/*
 * Groups tutorial rows by nGroupIdx at construction and answers which group follows a given group.
 */
using System.Collections.Generic;


/// <summary>
/// 튜토리얼 인포즈 value is List of TutorialInfozData
/// </summary>
public class TutorialGameData
{
    Dictionary<int, List<TutorialInfozData>> infoz = new Dictionary<int, List<TutorialInfozData>>();

    public TutorialGameData(TutorialInfoz infoz)
    {
        // Rows keep their array order inside each group, and each list is created holding one row,
        // so no list is ever empty.
        foreach (TutorialInfozData data in infoz.dataArray)
        {
            if (this.infoz.ContainsKey(data.nGroupIdx))
            {
                this.infoz[data.nGroupIdx].Add(data);
            }
            else
            {
                List<TutorialInfozData> newList = new List<TutorialInfozData>();
                newList.Add(data);
                this.infoz.Add(data.nGroupIdx, newList);
            }
        }
    }

    public int NextTutorial(int idx)
    {
        if (infoz.ContainsKey(idx))
        {
            // The link to the next group is read from the group's last row; an unknown group gives
            // -1.
            int lastRowIdx = infoz[idx].Count - 1;
            return infoz[idx][lastRowIdx].nNextGroupIdx;
        }
        else
        {
            return -1;
        }
    }



}
