/*
 * Main-menu "etc" tab. Start fills the button labels from LanguageData and shows the server index,
 * and ShowPanel and HidePanel select this tab and toggle the shared title bar. Click handlers open
 * another panel, a web page or a popup, or expand a group of child buttons. Group buttons go
 * through NonClickedBtns and then ClickMainBtn, which together keep at most one child-button group
 * visible and highlight the pressed button. The rank button fetches today's challenge info from
 * the server when none is cached, then shows the ranking popup.
 */
using UnityEngine;

// 패널명 PANEL_ETC 이게 class이름이여야 한다.
public class EtcPanel : BasePanel
{
	public static readonly int ChallengeStageMax = 15;

	public UILabel InventoryBtnLabel;
	public UILabel SupportBtnLabel;
	public UILabel ItemBtnLabel;
	public UILabel InviteBtnLabel;
	public UILabel CommunityBtnLabel;
	public UILabel OptionBtnLabel;
	public UILabel NoticeBtnLabel;
	public UILabel HelpBtnLabel;
	public UILabel FacebookBtnLabel;
	public UILabel FreeGhemBtnLabel;
	public UILabel SerialBtnLabel;
	public UILabel InviteFacebookBtnLabel;
	public UILabel FacebookMsgBtnLabel;
	public UILabel InviteSNSBtnLabel;
	public UILabel EnterInviteFriendBtnLabel;
	public UILabel Community2BtnLabel;
	public UILabel RankBtnLabel;
	public UILabel PlayMovieBtnLabel;
	public UILabel FacebookSettingBtnLabel;
	public UILabel GameOptionBtnLabel;
	public UISprite InventoryBtnSprite;
	public UISprite SupportBtnSprite;
	public UISprite ItemBtnSprite;
	public UISprite InviteBtnSprite;
	public UISprite CommunityBtnSprite;
	public UISprite OptionBtnSprite;
	public GameObject SupportChildBtns;
	public GameObject ItemChildBtns;
	public GameObject InviteChildBtns;
	public GameObject CommunityChildBtns;
	public GameObject OptionChildBtns;
	public ChallengeRankingPopup rankingPopup;
	public VolumeSettingPopup volumeSettingPopup;
	public UILabel labelServerIndex;

	/// <summary>
	/// Set only by OnClickedRankBtn, and exposed read-only so callers can read the info last given
	/// to the ranking popup.
	/// </summary>
	private _ChallengeInfo todayInfo;
	public _ChallengeInfo TodayInfo { get { return todayInfo; } }

	/// <summary>
	/// Child-button group that is currently expanded, or null when none is; ClickMainBtn uses it to
	/// close the previous group before opening a new one.
	/// </summary>
	private GameObject selectedChildBtns;

	protected override void Start()
	{
		// Labels are set once in Start, so they reflect the language that is active when the panel
		// first starts.
		InventoryBtnLabel.text = LanguageData.UIString( LanguageKey.Etc_Inventory_Btn );
		SupportBtnLabel.text = LanguageData.UIString( LanguageKey.Etc_Support_Btn );
		ItemBtnLabel.text = LanguageData.UIString( LanguageKey.Etc_Item_Btn );
		InviteBtnLabel.text = LanguageData.UIString( LanguageKey.Etc_Invite_Btn );
		CommunityBtnLabel.text = LanguageData.UIString( LanguageKey.Etc_Community_Btn );
		OptionBtnLabel.text = LanguageData.UIString( LanguageKey.Etc_Option_Btn );
		NoticeBtnLabel.text = LanguageData.UIString( LanguageKey.Etc_Notice_Btn );
		HelpBtnLabel.text = LanguageData.UIString( LanguageKey.Etc_Help_Btn );
		FacebookBtnLabel.text = LanguageData.UIString( LanguageKey.Etc_Facebook_Btn );
		FreeGhemBtnLabel.text = LanguageData.UIString( LanguageKey.Etc_FreeGhem_Btn );
		SerialBtnLabel.text = LanguageData.UIString( LanguageKey.Etc_Serial_Btn );
		InviteFacebookBtnLabel.text = LanguageData.UIString( LanguageKey.Etc_InviteFacebook_Btn );
		FacebookMsgBtnLabel.text = LanguageData.UIString( LanguageKey.Etc_FacebookMsg_Btn );
		InviteSNSBtnLabel.text = LanguageData.UIString( LanguageKey.Etc_InviteSNS_Btn );
		EnterInviteFriendBtnLabel.text = LanguageData.UIString( LanguageKey.Etc_EnterInviteFriend_Btn );
		Community2BtnLabel.text = LanguageData.UIString( LanguageKey.Etc_Community2_Btn );
		RankBtnLabel.text = LanguageData.UIString( LanguageKey.Etc_Rank_Btn );
		PlayMovieBtnLabel.text = LanguageData.UIString( LanguageKey.Etc_PlayMovie_Btn );
		FacebookSettingBtnLabel.text = LanguageData.UIString( LanguageKey.Etc_FacebookSetting_Btn );
		GameOptionBtnLabel.text = LanguageData.UIString( LanguageKey.Etc_GameOption_Btn );

		labelServerIndex.text = NetworkManager.Instance.serverIndex.ToString();
	}

	public override void ShowPanel()
	{
		base.ShowPanel();

		MainMenuPanelManager.Instance.SelectTab( MainMenuTab.Etc );
		MainMenuPanelManager.Instance.CommonTitle.SetTitle( LanguageData.UIString( LanguageKey.Etc_Title_Label ), string.Empty, false );
		MainMenuPanelManager.Instance.CommonTitle.Show( true );
	}

	public override void HidePanel()
	{
		base.HidePanel();

		MainMenuPanelManager.Instance.CommonTitle.Show( false );
	}

	/// <summary>
	/// Resets all six main button sprites to the unselected look, so that ClickMainBtn can then
	/// highlight only the pressed one.
	/// </summary>
	private void NonClickedBtns()
	{
		InventoryBtnSprite.spriteName = "ms_training_bt1";
		SupportBtnSprite.spriteName = "ms_training_bt1";
		ItemBtnSprite.spriteName = "ms_training_bt1";
		InviteBtnSprite.spriteName = "ms_training_bt1";
		CommunityBtnSprite.spriteName = "ms_training_bt1";
		OptionBtnSprite.spriteName = "ms_training_bt1";
	}

	private void ClickMainBtn( UISprite BtnSprite, GameObject childBtns )
	{
		// Returns before the highlight when the pressed group is already open, or when Inventory
		// (null) is pressed while no group is open; since NonClickedBtns ran first, that button is
		// left showing the unselected sprite.
		if( this.selectedChildBtns == childBtns )
			return;

		if( this.selectedChildBtns != null )
			this.selectedChildBtns.SetActive( false );

		// Inventory passes null here, which closes any open group and leaves none selected.
		this.selectedChildBtns = childBtns;

		if( selectedChildBtns != null )
			this.selectedChildBtns.SetActive( true );
		
		BtnSprite.spriteName = "ms_option_bt1";

		// Each group opens by playing its own Animation component.
		if( childBtns != null )
			childBtns.animation.Play();
	}

	public void OnClickedInventoryBtn()
	{
		NonClickedBtns();
		ClickMainBtn( InventoryBtnSprite, null );

		// 인벤토리 열기
		MainMenuPanelManager.Instance.ChangePanel( PanelNames.PANEL_ITEM_INVENTORY );
	}

	public void OnClickedSupportBtn()
	{
		NonClickedBtns();
		ClickMainBtn( SupportBtnSprite, SupportChildBtns );
	}

	public void OnClickedItemBtn()
	{
		NonClickedBtns();
		ClickMainBtn( ItemBtnSprite, ItemChildBtns );
	}

	public void OnClickedInviteBtn()
	{
		NonClickedBtns();
		ClickMainBtn( InviteBtnSprite, InviteChildBtns );
	}

	public void OnClickedCommunityBtn()
	{
		NonClickedBtns();
		ClickMainBtn( CommunityBtnSprite, CommunityChildBtns );
	}

	public void OnClickedOptionBtn()
	{
		NonClickedBtns();
		ClickMainBtn( OptionBtnSprite, OptionChildBtns );
	}

	public void OnClickedNoticeBtn()
	{
		NonClickedBtns();
		// Only Notice clears the main-button highlights before opening its page; Help and Facebook
		// leave the highlights as they are.
		WebView.Instance.Show( WebView.PageUrlType.NOTICE );
	}

	public void OnClickedHelpBtn()
	{
		WebView.Instance.Show( WebView.PageUrlType.HELP );
	}

	public void OnClickedFacebookBtn()
	{
		WebView.Instance.Show( WebView.PageUrlType.FACEBOOK );
	}

	public void OnClickedFreeGhemBtn()
	{
	}

	public void OnClickedSerialBtn()
	{
		MainMenuPanelManager.Instance.ChangePanel( PanelNames.PANEL_SERIAL_NUMBER );
	}

	public void OnClickedInviteFacebookBtn()
	{
	}

	public void OnClickedFacebookMsgBtn()
	{
	}

	public void OnClickedInviteSNSBtn()
	{
	}

	public void OnClickedEnterInviteFriendBtn()
	{
		MainMenuPanelManager.Instance.ChangePanel( PanelNames.PANEL_RECOMMEND_FRIEND );
	}

	public void OnClickedCommunity2Btn()
	{
	}

	public void OnClickedRankBtn()
	{
		// Cached info for today comes from ChallengeInfoData; null means it has not been loaded
		// yet, so it is requested from the server first.
		todayInfo = ChallengeInfoData.Instance.TodayInfo();
		if( null == todayInfo )
		{
			LoadingSpinner.Instance.Show();
			// The spinner stays up until the reply arrives; a null or failed reply hides it and
			// shows no popup.
			NetworkManager.ChallengeInfo( ( Protocol p ) =>
			{
				LoadingSpinner.Instance.Hide();

				MSGSM_ChallengeMission_Info protocol = p as MSGSM_ChallengeMission_Info;
				if( protocol == null || protocol.MSGHeader.bResult == false )
					return;

				// The reply is stored before TodayInfo is read again, so the popup receives the
				// freshly updated entry.
				ChallengeInfoData.Instance.UpdateInfo( protocol );

				todayInfo = ChallengeInfoData.Instance.TodayInfo();

				rankingPopup.InitInfo( todayInfo );
				rankingPopup.ShowPopup();
			} );
		}
		else
		{
			rankingPopup.InitInfo( todayInfo );
			rankingPopup.ShowPopup();
		}
	}

	public void OnClickedPlayMovieBtn()
	{
	}

	public void OnClickFacebookSettionBtn()
	{
	}

	public void OnClickedGameOptionBtn()
	{
		volumeSettingPopup.ShowPopup();
	}
}
