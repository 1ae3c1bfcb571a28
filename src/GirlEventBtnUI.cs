/*
 * A selectable button for one favorite girl entry. Init binds it to an entry and draws favor
 * hearts, Update refreshes a remaining-time countdown every frame, and clicks are passed with the
 * entry key to onClickItem.
 */
using UnityEngine;

public class GirlEventBtnUI : MonoBehaviour
{
    public Transform tmObject;
    public UIDragScrollView dragScrollView;

    public UISprite spriteBackground;
    public UISprite spriteGirl;

    public UILabel remainDateTimeLabel;
    public Transform enableObj;
    public UISpriteAnimation selectSpriteAnim;
    public UIWidget favorHeart;
    public UISprite[] favorHeartList;

    public string[] backgroundSpriteName;

    private bool isSelected = false;

    // 이 버튼의 주인인 여자애 인덱스 저장
    public int favGirlKey { get; private set; }

    public delegate void OnClickItemDel(int key, GirlEventBtnUI btn);
    public OnClickItemDel onClickItem;

    private readonly string remainDateTimeFormat = "{0}:{1:00}";
    private readonly string girlSpriteNameFormat = "mini{0:000}";
    

    public void Update()
    {
        // Nothing is updated while the key has no matching entry.
        FavGirlListInfozData infoz = GameData.GirlListInfoz.GetFavGirlData(favGirlKey);
        if (infoz == null)
        {
            return;
        }

        float remainSecond = UserData.Instance.GirlRemainTime(infoz.nGirlIdx);
        if (remainSecond > 0f)
        {
            // The remaining seconds are truncated before being split, so 125.7 seconds gives 2
            // minutes and 5 seconds, shown as "2:05".
            int remainMin = (int)remainSecond / 60;
            int remainSec = (int)remainSecond % 60;
            remainDateTimeLabel.text = string.Format(remainDateTimeFormat, remainMin, remainSec);
            remainDateTimeLabel.gameObject.SetActive(true);
        }
        else
        {
            // Hides the label once time runs out, checking activeSelf first so it is switched off
            // only once.
            if (remainDateTimeLabel.gameObject.activeSelf)
            {
                remainDateTimeLabel.gameObject.SetActive(false);
            }
        }
    }

    public void Init(FavGirlListInfozData infoz)
    {
        favGirlKey = infoz.nIdx;
        // The girl index is zero-padded to three digits, so 7 gives "mini007".
        spriteGirl.spriteName = string.Format(girlSpriteNameFormat, infoz.nGirlIdx);

        if (UserData.Instance.Girls.ContainsKey(infoz.nGirlIdx))
        {
            var g = UserData.Instance.Girls[infoz.nGirlIdx];
            int favor = g.nFavor;
            // The whole part of the grade value is the heart count, capped at the number of heart
            // sprites; 2.6 with five sprites shows two hearts and hides three.
            float globalFavorLevel = GameData.girlFavorabilties.GetGradeExp(favor);
            int ifavorLevel = (int)globalFavorLevel;
            float ffavorLevel = globalFavorLevel - ifavorLevel;

            int heartCnt = Mathf.Min(favorHeartList.Length, ifavorLevel);
            favorHeart.gameObject.SetActive(true);
            int i;
            for (i = 0; i < heartCnt; i++)
            {
                favorHeartList[i].gameObject.SetActive(true);
            }
            for (; i < favorHeartList.Length; i++)
            {
                favorHeartList[i].gameObject.SetActive(false);
            }
        }
        else
        {
            // Girls the user doesn't have show no hearts at all.
            favorHeart.gameObject.SetActive(false);
        }
    }

    public void Selected(bool selected)
    {
        // Index 0 of backgroundSpriteName is the normal background and index 1 is the selected
        // one.
        int backgroundIndex = selected ? 1 : 0;
        isSelected = selected;

        if (isSelected)
        {
            selectSpriteAnim.gameObject.SetActive(true);
            // Restarts the animation so that each selection plays it from the first frame.
            selectSpriteAnim.ResetToBeginning();
        }
        else
        {
            selectSpriteAnim.gameObject.SetActive(false);
        }

        spriteBackground.spriteName = backgroundSpriteName[backgroundIndex];
    }

    public void SetEnable(bool enable)
    {
        enableObj.gameObject.SetActive(enable);
        tmObject.collider.enabled = !enable;
    }

    public void SetActive(bool active)
    {
        tmObject.gameObject.SetActive(active);
    }

    public void OnClickBtn()
    {
        onClickItem(favGirlKey, this);
    }
}
