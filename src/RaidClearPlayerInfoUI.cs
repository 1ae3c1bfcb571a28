/*
 * One row of the raid clear results. SetInfo shows a medal for ranks of 3 or less and the number
 * otherwise, fills in the names and score, and scales the score bar. The local player's name is
 * yellow. Show and Hide play the attached animation forward or in reverse and finish only when it
 * stops, so callers can yield on them.
 */
using UnityEngine;
using System.Collections;
using System;

public class RaidClearPlayerInfoUI : MonoBehaviour {

    #region Public Field
    public UISprite MedalSprite;
    public UILabel rankLabel;
    public UILabel NickNameLabel;
    public UILabel PlaneNameLabel;
    public UISlider ScoreSlider;
    public UILabel ScoreLabel;
    #endregion

    /// <summary>
    /// Smallest fill for any positive score, so small scores still show a bar.
    /// </summary>
    private static readonly float SliderMin = 0.1f;

    public void SetInfo(int rank, string nickName, string planeName, int score, int scoreMax, bool isMe)
    {
        if (rank <= 3)
        {
            MedalSprite.spriteName = "ms_icon_medal" + rank;
            MedalSprite.gameObject.SetActive(true);
            rankLabel.gameObject.SetActive(false);
        }
        else
        {
            rankLabel.text = rank.ToString();
            MedalSprite.gameObject.SetActive(false);
            rankLabel.gameObject.SetActive(true);
        }

        NickNameLabel.text = nickName;
        PlaneNameLabel.text = planeName;
        ScoreLabel.text = score.ToString();

        if (score > 0)
        {
            // E.g. score 250 of 1000 gives 0.9 * 0.25 + 0.1 = 0.325, and the top score gives 1.0;
            // a score of 0 hides the bar.
            ScoreSlider.value = ((1 - SliderMin) * score / scoreMax) + SliderMin;
            ScoreSlider.gameObject.SetActive(true);
        }
        else
        {
            ScoreSlider.gameObject.SetActive(false);
        }

        if (isMe)
        {
            NickNameLabel.color = Color.yellow;
        }
        else
        {
            NickNameLabel.color = Color.white;
        }
    }

    public IEnumerator Show()
    {
        var anim = ActiveAnimation.Play(animation, AnimationOrTween.Direction.Forward);
        while (anim.isPlaying) yield return null;

    }

    public IEnumerator Hide()
    {
        var anim = ActiveAnimation.Play(animation, AnimationOrTween.Direction.Reverse);
        while (anim.isPlaying) yield return null;
    }
}
