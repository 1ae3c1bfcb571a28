/// <summary>
/// Marks a panel that is opened from a main menu tab.
/// </summary>
public interface ITabPanel
{
}
