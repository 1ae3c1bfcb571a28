/*
 * Drives the first-run setup popups on the title panel: a nickname popup, then an element choice,
 * both shown through the tutorial overlay. ShowPanel picks the step from UserData: an empty
 * nickname gives step 0, no cards gives step 1, and otherwise it jumps to the main panel.
 * ShowPanelPostProcess then calls CheckTutorial to play the matching popup in. Each OK goes to
 * NetworkManager. A successful reply plays the popup out in reverse, and the finish callback moves
 * on to the element popup or, after the element, sets step 30 and opens the main panel. Error
 * popups call CheckTutorial on close to show the same popup again.
 */
using System;
using System.Collections;
using UnityEngine;

public class InputUI : BasePanel
{
    /// <summary>
    /// Clip names on this object's legacy Animation component, played Forward to show a popup and
    /// Reverse to hide it.
    /// </summary>
    private static readonly string ShowNickPopupAnimName		= "TitlePanel_ShowNickPopup";
    private static readonly string ShowElementalPopupAnimName	= "TitlePanel_ShowElementalPopup";

	public UILabel NickPopupTitleLabel;
	public UILabel NickPopupDescLabel;
	public UILabel NickPopupNicknameLabel;
	public UILabel NickPopupOKBtnLabel;

    public UILabel ElementalPopupTitleLabel;
    public UILabel ElementalPopupDescLabel;

	public UIButton NickNameOKBtn;
	public UIButton[] ElementalBtns;

	public UILabel RedLabel;
	public UILabel GreenLabel;
	public UILabel BlueLabel;

    protected override void Start ()
	{
		NickPopupTitleLabel.text		= LanguageData.UIString(LanguageKey.NickPopup_Title_Label);
		NickPopupNicknameLabel.text     = string.Empty;
		NickPopupOKBtnLabel.text		= LanguageData.UIString(LanguageKey.NickPopup_OK_Btn);
        NickPopupDescLabel.text         = LanguageData.UIString(LanguageKey.NickPopup_Desc_Label);

        ElementalPopupTitleLabel.text   = LanguageData.UIString(LanguageKey.ElementalPopup_Title_Label);
        ElementalPopupDescLabel.text    = LanguageData.UIString(LanguageKey.ElementalPopup_Desc_Label);

        RedLabel.text  = LanguageData.UIString(LanguageKey.Elemental_Red);
		GreenLabel.text= LanguageData.UIString(LanguageKey.Elemental_Green);
		BlueLabel.text = LanguageData.UIString(LanguageKey.Elemental_Blue);
    }

    /// <summary>
    /// Stops selectElemental from sending a second request while one is pending; it is cleared in
    /// ShowPanel and on a failed reply.
    /// </summary>
    bool setElemental;
    public override void ShowPanel()
    {
        base.ShowPanel();

        setElemental = false;

        MainMenuPanelManager.Instance.Tabs.SetActive(false);
        MainMenuPanelManager.Instance.Common.SetActive(false);

        // A null UserData skips both tutorial steps and goes straight to the main panel.
        if (UserData.Instance != null && UserData.Instance.Nickname == string.Empty)
            TutorialUI.TutorialStep = 0;
        else if (UserData.Instance != null && UserData.Instance.Cards.Count == 0)
            TutorialUI.TutorialStep = 1;
        else
            MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_MAIN);
    }

    public override void HidePanel()
    {
        base.HidePanel();
    }

    public override IEnumerator ShowPanelPostProcess()
	{
        CheckTutorial();

		yield return null;
	}

	public void OnClickOkNickBtn()
	{
		// The 1 to 12 character rule is checked on the raw label text; subGap runs afterwards, so
		// spaces counted here may be collapsed before sending.
		if (NickPopupNicknameLabel.text.Length < 1 || NickPopupNicknameLabel.text.Length > 12)
		{
			// Closing this popup calls CheckTutorial, which replays the nickname popup and empties
			// the label.
			CommonPopup.Instance.SetPopup(
				LanguageData.UIString(LanguageKey.Nickname_Impossible_PopupTitle),
				LanguageData.UIString(LanguageKey.Nickname_Impossible_PopupDesc),
				null, () => CheckTutorial());
			return;
		}

		string nickname = NickPopupNicknameLabel.text;
		NickPopupNicknameLabel.text = subGap(nickname);
		LoadingSpinner.Instance.Show();
		NetworkManager.ChangeNickName(NickPopupNicknameLabel.text, delegate(Protocol p)
		{
            LoadingSpinner.Instance.Hide();
            var resp = p as MSGSM_Change_NickName;
			// A failed or unexpected reply returns with no message and the nickname popup left
			// open.
			if (resp == null || resp.MSGHeader.bResult == false)
				return;

            if (resp.m_Data.bProhibition == true)
            {
                CommonPopup.Instance.SetPopup(
                    LanguageData.UIString(LanguageKey.Nickname_ErrorPopup_Title),
                    LanguageData.UIString(LanguageKey.Nickname_ErrorPopup_ProhibitionDesc),
                    null, CheckTutorial);
                return;
            }
            else if (resp.m_Data.bOverlap == true)
            {
                CommonPopup.Instance.SetPopup(
                    LanguageData.UIString(LanguageKey.Nickname_ErrorPopup_Title),
                    LanguageData.UIString(LanguageKey.Nickname_ErrorPopup_OverlapDesc),
                    null, CheckTutorial);
                return;
            }
            else
            {
                // Success hides the popup by playing its show animation backwards; the element
                // popup follows only once that animation finishes.
                var anim = ActiveAnimation.Play(animation, ShowNickPopupAnimName, AnimationOrTween.Direction.Reverse);
                EventDelegate.Add(anim.onFinished, OnFinishHideNicknamePopup);
            }
		});
	}
	
	private void OnFinishHideNicknamePopup()
	{
		// If cards are already owned, nothing further happens after the nickname popup closes.
		if (UserData.Instance != null && UserData.Instance.Cards.Count == 0)
		{
			TutorialUI.TutorialStep = 1;
			CheckTutorial();
		}
	}

	private void OnFinishHideElementalPopup()
	{
		// This runs only after the element popup's reverse animation ends, so the panel change
		// does not cut the animation short.
		TutorialUI.TutorialStep = 30;
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_MAIN);
	}

	public void OnClickRedElemental()
	{
		selectElemental(0);
	}

	public void OnClickBlueElementl()
	{
		selectElemental(1);
	}

	public void OnClickGreenElemental()
	{
		selectElemental(2);
	}

	/// <summary>
	/// idx comes from the button handlers (red 0, blue 1, green 2) and is passed unchanged to
	/// InitUserInfo.
	/// </summary>
	private void selectElemental(int idx)
	{
        if (setElemental == false)
            setElemental = true;
        else
            return;

        LoadingSpinner.Instance.Show();
        // A reply that is not a success clears setElemental, so an element can be picked again.
        // NetworkManager calls back only on success, so a request that fails on the way or on the
        // server still leaves it set.
        NetworkManager.InitUserInfo(idx, delegate(Protocol p)
        {
            LoadingSpinner.Instance.Hide();
            var resp = p as MSGSM_InitUserInfo;
            if (resp == null || resp.MSGHeader.bResult == false)
            {
                setElemental = false;
                return;
            }
			
			var anim = ActiveAnimation.Play(animation, ShowElementalPopupAnimName, AnimationOrTween.Direction.Reverse);
			EventDelegate.Add(anim.onFinished, OnFinishHideElementalPopup);
		});
	}

    private void CheckTutorial()
    {
		if(TutorialUI.TutorialStep == 0)
        {
            NickPopupNicknameLabel.text = string.Empty;
            var anim = ActiveAnimation.Play(animation, ShowNickPopupAnimName, AnimationOrTween.Direction.Forward);
            // Clearing onFinished drops any hide callback attached after an earlier reverse play,
            // so it cannot fire at the end of this forward play.
            anim.onFinished.Clear();

            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.Popup, false, false, LanguageData.TutorialString(LanguageKey.Tutor_0_0), gameObject));            

            TutorialUI.Instance.RightBottomTextBox.SetActive(false);
            // The OK click is also forwarded to TutorialUI.Instance.OnClick, so submitting
            // advances the overlay.
            TutorialUI.Instance.AddEventDelegate(NickNameOKBtn.onClick, () => { TutorialUI.Instance.OnClick(); });
        }
        else if(TutorialUI.TutorialStep == 1)
        {
            var anim = ActiveAnimation.Play(animation, ShowElementalPopupAnimName, AnimationOrTween.Direction.Forward);
            anim.onFinished.Clear();

            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.Popup, false, false, LanguageData.TutorialString(LanguageKey.Tutor_1_0), gameObject));

            // Each element button gets the same tutorial click hook, so any choice advances the
            // overlay.
            for (int i = 0; i < ElementalBtns.Length; ++i)
                TutorialUI.Instance.AddEventDelegate(ElementalBtns[i].onClick, ()=> { TutorialUI.Instance.OnClick(); });
        }
    }

	/// <summary>
	/// Removes every CRLF pair, splits on spaces and tabs while dropping empty pieces, and joins
	/// the pieces with single spaces. For example, "  ab \t cd\r\n" becomes "ab cd". A lone \r or
	/// \n is kept.
	/// </summary>
	private string subGap(string _str)
	{
        string[] sWhitespace = new string[]{"\r\n"};
        string text = _str.Replace(sWhitespace[0], string.Empty);

		char[] whiteSpace = new char[]{' ', '\t'};
		string[] split = text.Split(whiteSpace, StringSplitOptions.RemoveEmptyEntries);
		return string.Join(" ", split);
	}
}
