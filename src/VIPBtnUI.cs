/*
 * Shows a VIP button whose level label follows user data changes while it is visible. ShowVIPBtn
 * registers UpdateInfo on the user's change delegate and starts a looping frame animation, and
 * HideVIPBtn removes the handler and hides the button. The animation plays once, rewinds, waits
 * five seconds and repeats.
 */
using System.Collections;
using UnityEngine;

public class VIPBtnUI : MonoBehaviour
{
    public GameObject UIObj;
    
    public VIPPopup vipPopup;

    public UISpriteAnimation frameSpriteAnim;

    public UILabel vipLabel;
    public UILabel vipLevelLabel;
    
    readonly string frameSpriteAnimFormat = "eff_vip{0}";
    
    void Start()
    {
        vipLabel.text = "VIP";
        vipLevelLabel.text = 0.ToString();

        UIObj.SetActive(false);
    }
    
    public void ShowVIPBtn()
    {
        // The level is captured before the label refresh and passed to the animation, which keeps
        // it for the coroutine's lifetime.
        int preVipLevel = UserData.Instance.VIPLevel;
        
        UpdateInfo();
        UIObj.SetActive(true);
        
        UserData.Instance.OnChangeDelegate.Add(UpdateInfo);

        // The coroutine is started only when this object is active in the hierarchy, as Unity
        // requires.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(StartBtnAnimator(preVipLevel));    
        }
    }

    void UpdateInfo()
    {
        int vipLevel = UserData.Instance.VIPLevel;
        vipLevelLabel.text = vipLevel.ToString();
        vipLevelLabel.color = LAUtils.VIPLevelColor(vipLevel);
    }

    /// <summary>
    /// The sprite prefix depends on the level: 5 to 9 uses the second set, 10 to 11 the third, and
    /// any other level the first. For example, level 7 plays the second set and level 12 the first.
    /// </summary>
    IEnumerator StartBtnAnimator(int vipLevel)
    {
        while (true)
        {
            if (vipLevel >= 5 && vipLevel <= 9)
                frameSpriteAnim.namePrefix = string.Format(frameSpriteAnimFormat, 2);
            else if (vipLevel >= 10 && vipLevel <= 11)
                frameSpriteAnim.namePrefix = string.Format(frameSpriteAnimFormat, 3);
            else
                frameSpriteAnim.namePrefix = string.Format(frameSpriteAnimFormat, 1);
            
            frameSpriteAnim.Play();
            while (frameSpriteAnim.isPlaying)
                yield return null;
            
            frameSpriteAnim.ResetToBeginning();
            frameSpriteAnim.Pause();
            yield return new WaitForSeconds(5f);
        }
    }
    
    /// <summary>
    /// Removes the handler added in ShowVIPBtn, so later user data changes no longer touch the
    /// label.
    /// </summary>
    public void HideVIPBtn()
    {
        UserData.Instance.OnChangeDelegate.Remove(UpdateInfo);
        UIObj.SetActive(false);
    }

    public void OnClickVIPBtn()
    {
        if (vipPopup != null)
            vipPopup.Show();
    }
}
