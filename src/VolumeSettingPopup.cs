/*
 * Runs the sound and vibration options popup. Opening reads the saved choices from PlayerPrefs
 * into the toggles, the sliders and the private AllVolume, BGMVolume, EffectVolume and Vibrate
 * fields, then plays the open animation. While the popup is open, the ON/OFF buttons and sliders
 * change AudioManager volumes at once, but PlayerPrefs change only on Confirm. Cancel reapplies
 * the saved values. IsShow guards ShowPopup and HidePopup so each runs once per open or close.
 */
using UnityEngine;
using System.Collections;

public class VolumeSettingPopup : MonoBehaviour
{
    public UILabel TitleLabel;
    public UILabel AllLabel;
    public UIToggle AllONToggle;
    public UIToggle ALLOFFToggle;
    public UISlider BGMSlider;
    public BoxCollider BGMSliderCollider;
    public UISprite BGMSliderThumbSprite;
    public UISprite BGMSliderForeGroundSprite;
    public BoxCollider BGMSliderSpriteCollider;
    public UILabel BGMLabel;
    public UISlider EffectSlider;
    public BoxCollider EffectSliderCollider;
    public UISprite EffectSliderThumbSprite;
    public UISprite EffectSliderForeGroundSprite;
    public BoxCollider EffectSliderSpriteCollider;
    public UILabel EffectLabel;
    public UILabel CancelBtnLabel;
    public UILabel ConfirmBtnLabel;
    public UILabel VibrateLabel;
    public UIToggle VibrateONToggle;
    public UIToggle VibrateOFFToggle;

    public GameObject AnimObj;

    /// <summary>
    /// Pending choices edited in the popup; only OnClickedConfirmBtn writes them to PlayerPrefs.
    /// </summary>
    private bool AllVolume;
    private float BGMVolume;
    private float EffectVolume;
    private bool Vibrate;
    /// <summary>
    /// Set as soon as the show or hide coroutine starts, not when its animation ends, so a repeat
    /// call during the animation is ignored.
    /// </summary>
    public bool IsShow { get; private set; }

    public AudioClip EffectSoundClip;

    void Start()
    {
        TitleLabel.text = LanguageData.UIString(LanguageKey.Etc_GameOption_Btn);
        AllLabel.text = LanguageData.UIString(LanguageKey.GameOption_Sound_All);
        BGMLabel.text = LanguageData.UIString(LanguageKey.GameOption_Sound_BGM);
        EffectLabel.text = LanguageData.UIString(LanguageKey.GameOption_Sound_Effect);
        VibrateLabel.text = LanguageData.UIString(LanguageKey.GameOption_Vibrate);
        CancelBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Cancel_Btn);
        ConfirmBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);
    }

    /// <summary> 
    /// Popup 관련 진행
    /// </summary>
    public void ShowPopup()
    {
        if (IsShow)
            return;

        StartCoroutine(ShowEnumerator());

        IsShow = true;
    }

    public void HidePopup()
    {
        if (!IsShow)
            return;

        StartCoroutine(HideEnumerator());

        IsShow = false;
    }

    /// <summary> 
    /// Button 관련 진행
    /// </summary>
    public void OnClickedONBtn()
    {
        // Turning all sound on applies the current slider positions to AudioManager and re-enables
        // the slider colliders and highlight colors.
        AllVolume = true;
        BGMVolume = BGMSlider.value;
        EffectVolume = EffectSlider.value;
        AudioManager.Instance.BackGroundMusicVolume = BGMVolume;
        AudioManager.Instance.SoundEffectVolume = EffectVolume;
        BGMSliderCollider.enabled = true;
        EffectSliderCollider.enabled = true;
        BGMSliderSpriteCollider.enabled = true;
        EffectSliderSpriteCollider.enabled = true;
        BGMSliderThumbSprite.color = GlobalVariables.SelectColor;
        EffectSliderThumbSprite.color = GlobalVariables.SelectColor;
        BGMSliderForeGroundSprite.color = GlobalVariables.SelectColor;
        EffectSliderForeGroundSprite.color = GlobalVariables.SelectColor;
    }

    public void OnClickedOFFBtn()
    {
        // Muting sets both AudioManager volumes to 0 and disables the slider colliders. BGMVolume
        // and EffectVolume are kept, so they can still be saved or reapplied by ON.
        AllVolume = false;
        AudioManager.Instance.BackGroundMusicVolume = 0f;
        AudioManager.Instance.SoundEffectVolume = 0f;
        BGMSliderCollider.enabled = false;
        EffectSliderCollider.enabled = false;
        BGMSliderSpriteCollider.enabled = false;
        EffectSliderSpriteCollider.enabled = false;
        BGMSliderThumbSprite.color = GlobalVariables.DefaultColor;
        EffectSliderThumbSprite.color = GlobalVariables.DefaultColor;
        BGMSliderForeGroundSprite.color = GlobalVariables.DefaultColor;
        EffectSliderForeGroundSprite.color = GlobalVariables.DefaultColor;
    }

    public void OnClickedDecreaseBGMBtn()
    {
        // Each press moves the slider by 0.05, so twenty presses cross its 0 to 1 range.
        BGMSlider.value -= 0.05f;
    }

    public void OnClickedIncreaseBGMBtn()
    {
        BGMSlider.value += 0.05f;
    }

    public void OnClickedDecreaseEffectBtn()
    {
        EffectSlider.value -= 0.05f;
    }

    public void OnClickedIncreaseEffectBtn()
    {
        EffectSlider.value += 0.05f;
    }

    public void OnValueChangedBGM()
    {
        // The value is stored even when sound is off; it reaches AudioManager only while AllVolume
        // is true.
        BGMVolume = BGMSlider.value;

        if (AllVolume)
            AudioManager.Instance.BackGroundMusicVolume = BGMVolume;
    }

    public void OnValueChangedEffect()
    {
        EffectVolume = EffectSlider.value;

        if (AllVolume)
        {
			// 사운드 이펙트 벨류 바뀔때
			AudioManager.Instance.SoundEffectVolume = EffectVolume;
            // Plays the sample clip so the new effect level can be heard, once for each value
            // change while sound is on.
            AudioManager.Instance.playSoundEffect(EffectSoundClip, 0.5f);
		}
	}

    public void OnClickedONVibrate()
    {
        Vibrate = true;
        // Turning vibration on vibrates the device once; the choice is saved only on Confirm.
        Handheld.Vibrate();
    }

    public void OnClickedOFFVibrate()
    {
        Vibrate = false;
    }

    public void OnClickedCancelBtn()
    {
        // Restores AudioManager from PlayerPrefs, with defaults of 1 for all sound and 0.5 for
        // each volume, which undoes live slider edits. The fields are rebuilt from prefs the next
        // time ShowEnumerator runs.
        if (PlayerPrefs.GetInt("CurrentAllVolume", 1) == 1)
        {
            AudioManager.Instance.BackGroundMusicVolume = PlayerPrefs.GetFloat("CurrentBGMVolume", 0.5f);
            AudioManager.Instance.SoundEffectVolume = PlayerPrefs.GetFloat("CurrentEffectVolume", 0.5f);
        }
        else
        {
            AudioManager.Instance.BackGroundMusicVolume = 0f;
            AudioManager.Instance.SoundEffectVolume = 0f;
        }

        HidePopup();
    }

    public void OnClickedConfirmBtn()
    {
        if (AllVolume)
        {
            PlayerPrefs.SetInt("CurrentAllVolume", 1);
            PlayerPrefs.SetFloat("CurrentBGMVolume", BGMVolume);
            PlayerPrefs.SetFloat("CurrentEffectVolume", EffectVolume);
            // Volumes are read back from prefs after being written, so AudioManager gets exactly
            // what was stored.
            AudioManager.Instance.BackGroundMusicVolume = PlayerPrefs.GetFloat("CurrentBGMVolume");
            AudioManager.Instance.SoundEffectVolume = PlayerPrefs.GetFloat("CurrentEffectVolume");
        }
        else
        {
            PlayerPrefs.SetInt("CurrentAllVolume", 0);
            // Volumes are saved even when muted, so turning sound on later brings back these
            // levels.
            PlayerPrefs.SetFloat("CurrentBGMVolume", BGMVolume);
            PlayerPrefs.SetFloat("CurrentEffectVolume", EffectVolume);
            AudioManager.Instance.BackGroundMusicVolume = 0f;
            AudioManager.Instance.SoundEffectVolume = 0f;
        }

        if (Vibrate)
        {
            PlayerPrefs.SetInt("CurrentVibrate", 1);
        }
        else
        {
            PlayerPrefs.SetInt("CurrentVibrate", 0);
        }

        HidePopup();
    }

    IEnumerator ShowEnumerator()
    {
        // Missing keys default to sound on and vibration on, and startsActive sets which toggle of
        // each pair begins checked.
        if (PlayerPrefs.GetInt("CurrentAllVolume", 1) == 1)
        {
            AllVolume = true;
            AllONToggle.startsActive = true;
            ALLOFFToggle.startsActive = false;
            BGMSliderCollider.enabled = true;
            EffectSliderCollider.enabled = true;
            BGMSliderSpriteCollider.enabled = true;
            EffectSliderSpriteCollider.enabled = true;
            BGMSliderThumbSprite.color = GlobalVariables.SelectColor;
            EffectSliderThumbSprite.color = GlobalVariables.SelectColor;
            BGMSliderForeGroundSprite.color = GlobalVariables.SelectColor;
            EffectSliderForeGroundSprite.color = GlobalVariables.SelectColor;
        }
        else
        {
            AllVolume = false;
            AllONToggle.startsActive = false;
            ALLOFFToggle.startsActive = true;
            BGMSliderCollider.enabled = false;
            EffectSliderCollider.enabled = false;
            BGMSliderSpriteCollider.enabled = false;
            EffectSliderSpriteCollider.enabled = false;
            BGMSliderThumbSprite.color = GlobalVariables.DefaultColor;
            EffectSliderThumbSprite.color = GlobalVariables.DefaultColor;
            BGMSliderForeGroundSprite.color = GlobalVariables.DefaultColor;
            EffectSliderForeGroundSprite.color = GlobalVariables.DefaultColor;
        }

        if (PlayerPrefs.GetInt("CurrentVibrate", 1) == 1)
        {
            Vibrate = true;
            VibrateONToggle.startsActive = true;
            VibrateOFFToggle.startsActive = false;
        }
        else
        {
            Vibrate = false;
            VibrateONToggle.startsActive = false;
            VibrateOFFToggle.startsActive = true;
        }

        // Slider positions and the pending fields both come from the saved volumes, default 0.5,
        // so pressing ON without moving a slider reapplies them.
        BGMSlider.value = PlayerPrefs.GetFloat("CurrentBGMVolume", 0.5f);
        BGMVolume = PlayerPrefs.GetFloat("CurrentBGMVolume", 0.5f);

        EffectSlider.value = PlayerPrefs.GetFloat("CurrentEffectVolume", 0.5f);
        EffectVolume = PlayerPrefs.GetFloat("CurrentEffectVolume", 0.5f);

        AnimObj.SetActive(true);
        ActiveAnimation anim = ActiveAnimation.Play(AnimObj.animation, AnimationOrTween.Direction.Forward);

        // Waits for the forward animation to end, then one more frame.
        while (anim.isPlaying)
            yield return null;

        yield return null;
    }

    IEnumerator HideEnumerator()
    {
        ActiveAnimation anim = ActiveAnimation.Play(AnimObj.animation, AnimationOrTween.Direction.Reverse);

        while (anim.isPlaying)
            yield return null;

        // The object is deactivated only after the reverse animation finishes.
        AnimObj.SetActive(false);
    }
}
