/*
 * Shows the top three damage dealers of a raid room. It sorts all players by damage in descending
 * order, then scales each bar against the top damage, or a tenth of maxHP if that is larger. It
 * puts the number inside or beside the bar depending on width, and marks the local user in yellow.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RaidScoreUI : MonoBehaviour
{
    #region Public Field
    public GameObject[] objs;
    public UISprite[] bars;
    public UILabel[] nicks;
    public UILabel[] scoreLeft;
    public UILabel[] scoreRight;
    #endregion



    /// <summary>
    /// Rows drawn; every array above needs at least this many entries.
    /// </summary>
    private static readonly int count = 3;
    private static readonly int minWidth = 20;
    private static readonly int maxWidth = 180;
    
    //width가 이것보다 클때만 label을 바 안쪽에 놓는다.
    private static readonly int LabelChangeWidth = 90;
    
    private List<_RaidFriend> playerList = new List<_RaidFriend>();

    public void UpdateUI(_RaidRoom raidRoom, int maxHP)
    {
        // 랭킹 Top3을 구한다.
        playerList.Clear();
        playerList.AddRange(raidRoom.PCInfoz.Values);
        playerList.Sort(
            (_RaidFriend a, _RaidFriend b) =>
        {
            // b minus a sorts by damage, highest first.
            return b.nDamage - a.nDamage;
        });

        // Ranking Top1의 점수에 맞추어서 UI를 Update함
        var heignest = Mathf.Max((float)maxHP / 10f, (float)playerList[0].nDamage);
        for (int i = 0; i < count; i++)
        {
		
            if (i >= playerList.Count)
            {
                objs[i].SetActive(false);
            }
            else
            {
                objs[i].SetActive(true);

                float data = (float)playerList[i].nDamage / heignest;
                // Maps the 0..1 ratio onto 20..180 px.
                int width = (int)((maxWidth - minWidth) * data + minWidth);
                
                bars[i].width = width;
                nicks[i].text = playerList[i].szNickName;

                if (width > LabelChangeWidth)
                {
                    scoreLeft[i].text = playerList[i].nDamage.ToString();
                    scoreRight[i].text = string.Empty;
                }
                else
                {
                    scoreLeft[i].text = string.Empty;
                    scoreRight[i].text = playerList[i].nDamage.ToString();
                }

                // Matches the player entry to the logged-in user by index.
                if (playerList[i].nIdx == UserData.Instance.Idx)
                {
                    // it's me!
                    nicks[i].color = Color.yellow;
                }
                else
                {
                    // not me
                    nicks[i].color = Color.white;
                }
            }
        }
    }
}
