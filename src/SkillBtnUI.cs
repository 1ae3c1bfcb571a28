/*
 * Skill button that shows how many uses remain; SetNum swaps the active and inactive sprites, and
 * UseSkill forwards the press to PlayerPlanes.
 */
using UnityEngine;

public class SkillBtnUI : MonoBehaviour
{
    #region Public Field
    public UISprite ActiveSprite;
    public UISprite DeactiveSprite;
    public UISpriteLabel NumLabel;
    #endregion

    #region MonoBehaviour
    // Use this for initialization
    void Start()
    {
    }
    #endregion

    #region Method
    /// <summary>
    /// Zero or negative counts show the inactive sprite and a blank label.
    /// </summary>
    public void SetNum(int num)
    {
        if (num > 0)
        {
            ActiveSprite.gameObject.SetActive(true);
            DeactiveSprite.gameObject.SetActive(false);
            NumLabel.SetText(num.ToString());
        }
        else
        {
            ActiveSprite.gameObject.SetActive(false);
            DeactiveSprite.gameObject.SetActive(true);
            NumLabel.SetText(string.Empty);
        }
    }

    public void SetActive(bool active)
    {

    }

    public void UseSkill()
    {
        PlayerPlanes.Instance.UseSkill();
    }
    #endregion
}
