/*
 * Rotating loading backdrop. While it is shown, a coroutine picks a random entry every speed
 * seconds and loads that entry's texture together with the localized girl, plane and element
 * names. Hide clears the loop flag and deactivates the object, which in Unity also stops its
 * coroutines.
 */
using UnityEngine;
using System.Collections;

public class LoadingBackground : MonoBehaviour
{
    private static readonly string LoadingGirlNameFormat = "Loading_GirlName_{0:00}";
    private static readonly string LoadingPlaneNameFormat = "Loading_PlaneName_{0:00}";
    private static readonly string LoadingElementalFormat = "Loading_Elemental_{0:00}";
    private static readonly string LoadingGirlNameEngFormat = "Loading_GirlName_Eng_{0:00}";

    public UITexture loadingTexture;

    public int maxCount;
    public float speed;

    public UILabel GirlNameLabel;
    public UILabel GirlNameShadowLabel;
    public UILabel GirlNameEnglishLabel;

    public UILabel PlaneNameLabel;
    public UILabel ElementalLabel;

    private bool showBackground;

    public void Show()
    {
        gameObject.SetActive(true);
        showBackground = true;
        StartCoroutine(UpdateBackground());
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        showBackground = false;
    }

    private IEnumerator UpdateBackground()
    {
        int nIdx = 0;
        while (showBackground)
        {
            // Integer Random.Range excludes its maximum, so indices run from 1 to maxCount
            // inclusive.
            nIdx = UnityEngine.Random.Range(1, maxCount + 1);
            InitBackground(nIdx);   
            yield return  new WaitForSeconds(speed);
        }
    }

    private void InitBackground(int idx)
    {
        DebugEx.Log("LoadingBackground.InitBackground : " + idx.ToString());
        loadingTexture.mainTexture = ResourceManager.Instance.LoadingTexture(idx);
        
        // Keys use two-digit indices, e.g. idx 7 gives "Loading_GirlName_07"; the shadow label
        // mirrors the main name.
        string GirlName = LanguageData.UIString(string.Format(LoadingGirlNameFormat, idx));
        GirlNameLabel.text = GirlName;
        GirlNameShadowLabel.text = GirlName;
        GirlNameEnglishLabel.text = LanguageData.UIString(string.Format(LoadingGirlNameEngFormat, idx));
        
        PlaneNameLabel.text = LanguageData.UIString(string.Format(LoadingPlaneNameFormat, idx));
        ElementalLabel.text = LanguageData.UIString(string.Format(LoadingElementalFormat, idx));
    }
}
