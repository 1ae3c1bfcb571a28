using UnityEngine;

/// <summary>
/// Asset holding only a clip name.
/// </summary>
public class AudioClipName : ScriptableObject 
{
    public string clipName;
}
