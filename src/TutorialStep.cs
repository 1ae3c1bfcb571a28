/// <summary>
/// Named values of TutorialUI.TutorialStep, which is an int. Steps from 30 up are the mission
/// tutorial, 30 being its first view.
/// </summary>
public static class TutorialStep
{
    /// <summary>
    /// The mission tutorial's second view, showing level-up and resurrection.
    /// </summary>
    public const int SecondViewHowToLevelUpAndResurrection = 31;
}
