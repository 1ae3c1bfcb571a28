/*
 * Displays an animated HUD marker at a target. The first use fetches the sibling UnitHUD and
 * resets the scale, and each Show activates the marker, places it at the target and replays the
 * animation.
 */
using UnityEngine;

public class EnemyHUDBombTarget : MonoBehaviour
{
    UnitHUD hud;
    bool isInit = false;
    Vector3 position;

    public Animation anim;
    
    void Start()
    {
        if(!isInit)
            Init();
    }

    void Init()
    {
        hud = GetComponent<UnitHUD>();
        gameObject.transform.localScale = Vector3.one;

        isInit = true;
    }

    public void Show(Transform target)
    {
        // Show can run before Start has fired, so it initialises on demand, and isInit stops Init
        // from running twice.
        if(!isInit)
            Init();
        
        gameObject.SetActive(true);
        hud.SetPosition(target, Vector3.zero);
        hud.target = null;

        anim.Play();
    }
}
