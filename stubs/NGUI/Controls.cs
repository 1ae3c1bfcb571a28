// Stand-in for NGUI's controls (UIButton, UIButtonMessage, UIProgressBar, UISlider, UIToggle, UIPopupList): a click is the `OnClick` message, as NGUI sends it.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Runs its onClick list when clicked, unless it or its collider is disabled.</summary>
public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public Color defaultColor = Color.white;
    public Color hover = Color.white;
    public Color pressed = Color.white;
    public Color disabledColor = Color.grey;

    [SerializeField] string mNormalSprite;
    public string hoverSprite;
    public string pressedSprite;

    /// <summary>The sprite shown at rest; setting it shows it on the button's own sprite.</summary>
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sp = GetComponent<UISprite>();
            if (sp != null && !string.IsNullOrEmpty(value)) sp.spriteName = value;
        }
    }

    /// <summary>Clickable: the script is enabled and its collider, if any, too.</summary>
    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider c = collider;
            return c == null || c.enabled;
        }
        set
        {
            Collider c = collider;
            if (c != null) c.enabled = value;
            else enabled = value;
        }
    }

    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

/// <summary>Sends functionName to target (its own object when none) with itself as the argument, on the chosen trigger.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnPress, OnRelease }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;

    void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }

    void OnPress(bool isPressed)
    {
        if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
    }

    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        GameObject t = target != null ? target : gameObject;
        t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>A bar filled from 0 to 1; a change of value runs onChange.</summary>
public class UIProgressBar : MonoBehaviour
{
    public UIWidget foregroundWidget;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }
}

/// <summary>A progress bar the player may drag.</summary>
public class UISlider : UIProgressBar
{
}

/// <summary>A check box: startsActive is its state when the screen opens; a click flips value.</summary>
public class UIToggle : MonoBehaviour
{
    public bool startsActive;

    bool mValue;
    bool mValueSet;

    public bool value
    {
        get { return mValueSet ? mValue : startsActive; }
        set { mValue = value; mValueSet = true; }
    }

    public void Set(bool state) { value = state; }

    void OnClick() { if (enabled) value = !value; }
}

/// <summary>A list of choices; choosing one sets value and runs onChange with current set to this list.</summary>
public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string mSelectedItem;

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            UIPopupList prev = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = prev; }
        }
    }
}
