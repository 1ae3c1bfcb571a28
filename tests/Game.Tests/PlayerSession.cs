using System.IO;
using UnityEngine;

/// <summary>A person's session through the Player: the login commands, and a run of commands in a fresh world.</summary>
public static class PlayerSession
{
    public const string Panels = "MainMenuPanelManager/PanelRootObj/";

    /// <summary>Agree to the terms, log in with the key once the version is checked, and tap the title screen.</summary>
    public static string LogIn(int key)
    {
        return "wait 1\nsend LoginUI OnClickAgree\nwait 3\nsend LoginUI Login " + key + "\nwait 20\n" +
            "send MainMenuPanelManager/PanelRootObj/Title(Clone) OnClicked\nwait 3\n";
    }

    /// <summary>The default player's main panel: logged in, the popup of the points received closed.</summary>
    public static readonly string LogInToTheMainPanel = LogIn(1) + "send CommonUI/CommonPopup ClickedCancelBtn\nwait 1\n";

    /// <summary>Plays the commands, then quits, in a fresh world; returns the screens shown.</summary>
    public static string Run(string commands)
    {
        FrameLoop.Reset();
        StringWriter output = new StringWriter();
        GamePlayer.PlayerProgram.Run(new StringReader(commands + "quit\n"), output);
        return output.ToString();
    }
}
