/*
 * Fills the pause menu's three button labels with localized text from LanguageData once, when
 * Start runs.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

    #region Public Field
    public UILabel ContinueBtnLabel;
    public UILabel MainMenuBtnLabel;
    public UILabel QuitBtnLabel;
    #endregion

    #region Unity Method
    public void Start() {
        ContinueBtnLabel.text = LanguageData.UIString(LanguageKey.Ingame_Continue_Btn);
        MainMenuBtnLabel.text = LanguageData.UIString(LanguageKey.Ingame_Mainmenu_Btn);
        QuitBtnLabel.text = LanguageData.UIString(LanguageKey.Ingame_Quit_Btn);
    }

    #endregion
}
