/*
 * Fills the continue menu's cash-info and end-button labels with localized text when the component
 * starts, leaving the other labels untouched.
 */
using UnityEngine;

public class ContinueMenu : MonoBehaviour {
    public UISprite ResultSprite;
    public UILabel CashInfoLabel;
    public UILabel UserCashLabel;
    public UILabel ContinueBtnLabel;
    public UILabel EndBtnLabel;

	// Use this for initialization
	public void Start () {
	    this.CashInfoLabel.text = LanguageData.UIString( LanguageKey.Ingame_Continue_Own_Count );
        this.EndBtnLabel.text = LanguageData.UIString( LanguageKey.Ingame_End );
	}
}
