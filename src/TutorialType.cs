/// <summary>
/// How a TutorialData step waits: for a button, a touch anywhere, an action, a popup or only text.
/// </summary>
public enum TutorialType
{
    ClickBtn = 0,
    ClickScreen,
    DoAction,
    Popup,
    ShowText,
}
