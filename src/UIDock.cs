/*
 * Keeps this transform's horizontal scale matched to the screen. Start records the screen size and
 * applies the scale, and Update polls Screen.width and Screen.height each frame, recalculating
 * only when either changes.
 */
using UnityEngine;

public class UIDock : MonoBehaviour
{
    private float resolutionRate = 0;
    private Transform mTrans;
    private int screenWidth;
    private int screenHeight;

    void Start()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        OnScreenChanged();
    }

    // Update is called once per frame
    void Update()
    {
        if (screenWidth != Screen.width || screenHeight != Screen.height)
        {
            screenWidth = Screen.width;
            screenHeight = Screen.height;
            OnScreenChanged();
        }
    }

    void OnScreenChanged()
    {
        mTrans = transform;

        resolutionRate = (float)Screen.height / (float)Screen.width ;
        if (mTrans != null)
        {
                // The scale shrinks only for screens taller than 3:2. For example, 1080 x 2160
                // gives a rate of 2.0 and a wideScale of 3240 / 4320 = 0.75, while any rate at or
                // below 1.5 keeps a scale of 1.
                float wideScale = resolutionRate > 1.5f ? (Screen.width*3.0f) / (Screen.height*2.0f) : (float)1.0;
                mTrans.localScale = new Vector3(wideScale, 1, 1);
        }
    }
}
