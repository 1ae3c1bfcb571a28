using UnityEngine;

public class WaveUI : MonoBehaviour
{
    #region Public Field
    /// <summary>
    /// "00s0"의 형식. 0은 숫자. 
    /// </summary>
    public UISpriteLabel label;
    #endregion

    private static readonly string format = "{0}s{1}";

    public void SetWave(int cur, int max)
    {
        // Produces text such as "3s10". The "s" is rendered as a separator glyph by the sprite
        // font.
        label.SetText(string.Format(format, cur, max));
    }

    // Use this for initialization
    public void Start()
    {
        label.SetText(string.Empty);
    }
}
