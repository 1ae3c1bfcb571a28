/*
 * Lists the girls who can be dated, shows the profile of the one the scroll list reports as
 * selected, and sends the player to the location or detail panel. Each time the panel opens, the
 * list is rebuilt with a callback that updates the profile and records the chosen key. The two
 * buttons check that key against game data and user data, pass it on through the target panel's
 * static SetKey, and then ask MainMenuPanelManager to switch panels.
 */
using UnityEngine;

public class GirlEventPanel : BasePanel
{
    private UIScrollView scrollView;

    readonly string jobKeyFormat = "FavGirl_Job_{0}";
    readonly string characterKeyFormat = "FavGirl_Character_{0}";

    public GirlEventListUI girlEventListUI;

    public UITexture girlTexture;
    public UILabel dateBtnLabel;
    public UILabel detailBtnLabel;

    public UILabel profileNameLabel;
    public UILabel profileAgeLabel;
    public UILabel profileJobLabel;
    public UILabel profileCharacter;
    public GameObject CurrentPositionObjs;
    public GameObject[] CurrentPositionObj_Disable = new GameObject[5];
    public GameObject[] CurrentPositionObj_Able = new GameObject[5];
    /// <summary>
    /// This field changes only after UpdateGirlInfo finds data for a key, so it keeps the last girl
    /// that was found.
    /// </summary>
    private int selectedKey = 0;    // 선택된 소녀 번호

    protected override void Start()
    {
        // Reset here, so before the list reports a selection the buttons act on girl key 0.
        selectedKey = 0;
        // Label
        dateBtnLabel.text = LanguageData.UIString(LanguageKey.FavorGirlEvent_DateLocation_Btn);
        detailBtnLabel.text = LanguageData.UIString(LanguageKey.FavorGirlEvent_Detail_Btn);

        scrollView = girlEventListUI.scrollView;
        scrollView.onDragFinished += OnDragFinished;

        // Marks the first page as current on both indicator rows before any drag has happened.
        CurrentPositionObj_Disable[0].SetActive(true);
        CurrentPositionObj_Able[0].SetActive(true);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();

        // The portrait is cleared so the previous girl does not show until the list's callback
        // fills in the new one.
        girlTexture.mainTexture = null;
        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.FavorGirlEvent_Title), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);

        // The list calls this delegate with a girl key whenever the selection changes.
        // UpdateGirlInfo then refreshes the profile and selectedKey.
        girlEventListUI.Init(delegate(int key)
        {
            UpdateGirlInfo(key);
        }
        );

        for (int i = 0; i < girlEventListUI.TotalListCount; i++)
        {
            CurrentPositionObj_Disable[i].SetActive(true);
        }
        if (girlEventListUI.TotalListCount < 6)
        {
            // Same centring as the location panel: with n entries (n < 6) the row shifts by 10 *
            // (5 - n). For example, 4 entries gives 10.
            CurrentPositionObjs.transform.localPosition = new Vector3(10f * (4 - (girlEventListUI.TotalListCount - 1)), 0f, 0f);
        }
    }

    public override void HidePanel()
    {
        base.HidePanel();
        // The list is reset on hide, and ShowPanel builds it again with a new callback the next
        // time the panel opens.
        girlEventListUI.Reset();

        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }

    public void OnDragFinished()
    {
        girlEventListUI.OnDragFinished();
        for (int i = 0; i < girlEventListUI.TotalListCount; i++)
        {
            CurrentPositionObj_Able[i].SetActive(false);
        }
        // Only the indicator at the list's new globalIndex is left on, after all TotalListCount
        // indicators were switched off.
        CurrentPositionObj_Able[girlEventListUI.globalIndex].SetActive(true);
    }

    public void OnClickLocationBtn()
    {
        FavGirlListInfozData infoData = GameData.GirlListInfoz.GetFavGirlData(selectedKey);
        if (infoData == null)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.FavorGirlEvent_Title),
                   LanguageData.UIString(LanguageKey.FavorGirlEvent_Popup_GirlDesc), null);
            return;
        }

        // Going to the location screen needs only table data and an ended cooldown. Owning the
        // girl is not required here, unlike for the detail button.
        if (UserData.Instance.GirlRemainTime(infoData.nGirlIdx) > 0f)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.FavorGirlEvent_Title),
                LanguageData.UIString(LanguageKey.FavorGirlEvent_Popup_RemainDateTime), null);
            return;
        }
        // The static setter must be called before ChangePanel, because the location panel's
        // ShowPanel reads the key.
        GirlEventLocationPanel.SetKey(selectedKey);
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GIRL_EVENT_LOCATION);
    }

    public void OnClickDetailBtn()
    {
        FavGirlListInfozData infoData = GameData.GirlListInfoz.GetFavGirlData(selectedKey);
        if (infoData == null)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.FavorGirlEvent_Title),
                LanguageData.UIString(LanguageKey.FavorGirlEvent_Popup_GirlDesc), null);
            return;
        }

        // The detail view also needs the girl in the player's Girls dictionary. A girl who isn't
        // owned gets the same popup as missing data.
        if (UserData.Instance.Girls.ContainsKey(infoData.nGirlIdx) == false)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.FavorGirlEvent_Title),
                LanguageData.UIString(LanguageKey.FavorGirlEvent_Popup_GirlDesc), null);
            return;
        }

        GirlEventDetailInfoPanel.SetKey(selectedKey);
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GIRL_EVENT_DETAIL_INFO);
    }

    private void UpdateGirlInfo(int selectedKey)
    {
        FavGirlListInfozData infoData = GameData.GirlListInfoz.GetFavGirlData(selectedKey);
        if (infoData != null)
        {
            // Girls who aren't owned show the grade-1 portrait. Owned girls use the grade worked
            // out from their favour.
            int grade = 1;
            if (UserData.Instance.Girls.ContainsKey(infoData.nGirlIdx))
                grade =GameData.girlFavorabilties.GetGrade(UserData.Instance.Girls[infoData.nGirlIdx].nFavor);
            girlTexture.mainTexture = ResourceManager.Instance.LoadFavGirlTexture(infoData.nGirlIdx, grade);

            profileNameLabel.text = string.Format(LanguageData.UIString(LanguageKey.FavorGirl_Profile_Name_Format), LanguageData.GirlName(infoData.nGirlIdx));
            profileAgeLabel.text = string.Format(LanguageData.UIString(LanguageKey.FavorGirl_Profile_Age_Format), infoData.nAge);
            string jobKay = string.Format(jobKeyFormat, infoData.nJobStringIdx);
            string characterKay = string.Format(characterKeyFormat, infoData.nCharacterStringIdx);
            profileJobLabel.text = string.Format(LanguageData.UIString(LanguageKey.FavorGirl_Profile_Job_Format), LanguageData.FavGirlJobString(jobKay));
            profileCharacter.text = string.Format(LanguageData.UIString(LanguageKey.FavorGirl_Profile_Character_Format), LanguageData.FavGirlCharacterString(characterKay));
            // The parameter hides the field, so this.selectedKey is set only when a girl was found
            // and after all labels are updated.
            this.selectedKey = selectedKey;
        }
    }
}
