// Stand-in for NGUI's Localization (language choice), UICamera (the UI's event camera) and UIViewport (a camera fitted to a screen area).
using UnityEngine;

public static class Localization
{
    /// <summary>The languages a list may offer; none unless set.</summary>
    public static string[] knownLanguages;

    /// <summary>The language in use.</summary>
    public static string language = "English";
}

/// <summary>Marks the camera that sends the UI its touch events; there is no touch input here.</summary>
public class UICamera : MonoBehaviour
{
}

/// <summary>Fits a camera to the screen area of the UI it is on.</summary>
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
}
