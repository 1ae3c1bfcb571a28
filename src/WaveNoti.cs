/*
 * Shows the wave notice: ShowNoti loads the texture of the currently selected plane's girl and
 * plays animObj's animation, and Update deactivates animObj once that animation stops.
 */
using UnityEngine;

public class WaveNoti : MonoBehaviour
{
    #region Public Field
    public UITexture GirlTexture;
    public GameObject animObj;
    #endregion

    // Use this for initialization
    void Start()
    {
        animObj.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Polls each frame, so the object hides on the first frame after play ends.
        if (animObj.activeSelf == true)
        {
            if (animObj.animation.isPlaying == false)
            {
                animObj.SetActive(false);
            }
        }
    }

    public void ShowNoti(int current, int total)
    {
        int idx = PlayerPlanes.Instance.planes[PlayerPlanes.Instance.SelectedPlaneIdx].Idx;
        GirlTexture.mainTexture = ResourceManager.Instance.LoadGirlTexture(idx);

        animObj.SetActive(true);
        animObj.animation.Play();
    }
}
