/*
 * Rescales this object uniformly in x and y whenever the screen size changes, as checked each
 * frame, so a taller screen shrinks it.
 */
using UnityEngine;

public class ResizingBottomUI : MonoBehaviour
{
    private int screenWidth;
    private int screenHeight;

    // Use this for initialization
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
        float aspectRatio = (float)screenHeight / screenWidth;

        float scaleFactor;

        // A height/width of 1.5 (e.g. 640x960) gives scale 1; 1334 over 750 gives about 0.84.
        scaleFactor = 1.5f / aspectRatio;

        transform.localScale = new Vector3(scaleFactor, scaleFactor, 1f);
    }
}
