/*
 * Scrolls a UITexture's UV rectangle by xVel and yVel per second so the image drifts; does nothing
 * if the object has no UITexture.
 */
using UnityEngine;

public class UVAnimation : MonoBehaviour
{
    UITexture  texture;

    public float xVel = 1f;
    public float yVel = 1f;

    private void Start()
    {
        texture = GetComponent<UITexture>();
    }

    void Update()
    {
        if (texture != null)
        {
            Rect newRect = texture.uvRect;
            newRect.x += xVel * Time.deltaTime;
            newRect.y += yVel * Time.deltaTime;            
            texture.uvRect = newRect;
        }
    }
}
