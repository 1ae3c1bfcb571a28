/*
 * Coupon entry screen: Start, ShowPanel and HidePanel set the labels and the shared title bar, and
 * OnClickedOkBtn sends the typed code to the server and shows a success popup when the reply
 * succeeds.
 */
using UnityEngine;

// 패널명 PANEL_SERIAL_NUMBER 이게 class이름이여야 한다.
public class SerialNumberPanel : BasePanel
{
	public UILabel DescLabel;
	public UILabel BtnLabel;
	public UILabel InputLabel;

	protected override void Start()
	{
		DescLabel.text = LanguageData.UIString( LanguageKey.Serial_Desc_Label );
		BtnLabel.text = LanguageData.UIString( LanguageKey.Serial_OK_Btn );
	}

	public override void ShowPanel()
	{
		base.ShowPanel();
		MainMenuPanelManager.Instance.CommonTitle.SetTitle( LanguageData.UIString( LanguageKey.Serial_Title_Label ), string.Empty, true );
		MainMenuPanelManager.Instance.CommonTitle.Show( true );
	}

	public override void HidePanel()
	{
		base.HidePanel();

		MainMenuPanelManager.Instance.CommonTitle.Show( false );
	}

	public void OnClickedOkBtn()
	{
		string text = InputLabel.text;
		// Empty input sends nothing; any other text, including spaces, is sent exactly as typed.
		if( text != string.Empty )
		{
			string couponKey = text;

			// 요청
			LoadingSpinner.Instance.Show();
			NetworkManager.UseCoupon( couponKey, ( Protocol p ) =>
			{
				LoadingSpinner.Instance.Hide();

				MSGSM_Use_Coupon protocol = p as MSGSM_Use_Coupon;
				// A null or failed reply only hides the spinner, with no popup.
				if( protocol == null || protocol.MSGHeader.bResult == false )
					return;

				CommonPopup.Instance.SetPopup(
				  LanguageData.UIString( LanguageKey.Coupon_Use_Success_Title ),
				  LanguageData.UIString( LanguageKey.Coupon_Use_Success_Desc ),
				  null, null, false );
			}
			);
		}
	}
}
