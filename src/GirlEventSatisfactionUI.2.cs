/*
 * Shows a location name with a row of heart-style sprites, lit to match a favour count clamped to
 * the row's length. Reset clears the name and hides every sprite. Init shows all of them, lit or
 * unlit.
 */
using UnityEngine;

public class GirlEventSatisfactionUI : MonoBehaviour
{
    readonly string satisfactionOnSpriteName = "ms_love_bt6on";
    readonly string satisfactionOffSpriteName = "ms_love_bt6off";

	public UISprite[] satisfactionList;
    public UILabel locationName;

    public void Reset()
    {
        locationName.text = string.Empty;
        for (int i = 0; i < satisfactionList.Length; i++)
        {
            satisfactionList[i].spriteName = satisfactionOffSpriteName;
            satisfactionList[i].gameObject.SetActive(false);
        }
    }

    public void Init(string locationName, int favor)
    {
        this.locationName.text = locationName;
        // Clamping keeps the count within the array. For example, favor 3 with 5 sprites lights
        // indices 0 to 2 and leaves 3 and 4 unlit, and a negative favor lights none.
        int on = Mathf.Clamp(favor, 0, satisfactionList.Length);
        for (int i = 0; i < on; i++)
        {
            satisfactionList[i].spriteName = satisfactionOnSpriteName;
            satisfactionList[i].gameObject.SetActive(true);
        }
        for (int i = on; i < satisfactionList.Length; i++)
        {
            satisfactionList[i].spriteName = satisfactionOffSpriteName;
            satisfactionList[i].gameObject.SetActive(true);
        }
    }
}
