/*
 * Shows a star count that pops by scaling along an AnimationCurve each time SetStar is called.
 */
using UnityEngine;

public class StarUI : MonoBehaviour {
    #region Public Field
    public UISpriteLabel label;
    public AnimationCurve curve;
    #endregion

    #region Fields
    private float duration;
    private float elapsedTime;
    #endregion

    public void SetStar(int star)
    {
        label.SetText(star.ToString());
        // Restarting the clock replays the pop from the curve's start.
        elapsedTime = 0;
    }

	// Use this for initialization
	public void Start () {
        // The curve must have at least one key; its last key's time sets the pop length. Starting
        // at the end means no pop plays until SetStar.
        duration = curve[curve.length-1].time;
        elapsedTime = duration;
        label.SetText(0.ToString());
	}

    public void Update () {
        // The scale stops at the last sample taken before the duration, not necessarily at the
        // curve's final value.
        if (elapsedTime < duration)
        {
            float scale = curve.Evaluate(elapsedTime);
            transform.localScale = new Vector3(scale, scale, 1);

            elapsedTime += Time.deltaTime;
        }
    }
}
