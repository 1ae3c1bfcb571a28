/// <summary>
/// Bottom tabs of the main menu; the value indexes MainMenuPanelManager.TabBtns.
/// </summary>
public enum MainMenuTab
{
    Main = 0,
    Hangar,
    Gacha,
    Shop,
    Friend,
    Etc,
}
