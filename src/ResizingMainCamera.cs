/*
 * Moves the camera's y and z from the screen's width/height ratio whenever the screen size
 * changes, as checked each frame; x is left as it is.
 */
using UnityEngine;

public class ResizingMainCamera : MonoBehaviour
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
        Vector3 standardPos = new Vector3(0f, -0.3f, 0.27f);
        float originCameraHeight = 3f;
        float widthRatio = 0.64f / 0.96f;
        // At a width/height of 0.64/0.96 the ratio cancels and the height is exactly 3.0; narrower
        // screens divide by less and raise the camera.
        float newCamHeight = (originCameraHeight - standardPos.y) * widthRatio / ((float)screenWidth / screenHeight) + standardPos.y;

        float aspectRatio = (float)screenWidth / screenHeight;
        // Quadratic in width/height; at 0.6667 it gives about -0.627.
        float newCamZ = -5.1453f * aspectRatio * aspectRatio + 9.4135f * aspectRatio - 4.6163f;

        Vector3 pos = transform.position;
        pos.y = newCamHeight;
        pos.z = newCamZ;
        transform.position = pos;
    }
}
