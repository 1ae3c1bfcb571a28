using UnityEngine;

/// <summary>
/// Asset holding only a clip name.
/// </summary>
public class AudioClipName : ScriptableObject 
{
    public string clipName;

    /// <summary>
    /// No clip: a panel with this BGM leaves the music alone.
    /// </summary>
    public static readonly AudioClipName None = null;
}
