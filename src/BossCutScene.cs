/*
 * Runs the boss introduction: ShowCutscene picks the sprite for the bar over the boss from its
 * element, then starts a coroutine that plays the warning animation, slows the scrolling
 * background and reveals the boss HP bar.
 */
using UnityEngine;
using System.Collections;

public class BossCutScene : MonoBehaviour {
    public UILabel AttackLabel;
    public UILabel ElementalLabel;
    public UISprite ElementalSprite;
    public UITexture GirlTexture;
    public UITexture PlaneTexture;
    public GameObject BossHPBarObj;
    public UISprite ElementalForHPBarSprite;
    public GameObject warning; // 경고 화면
    public GameObject info; // 블럭 정보

    /// <summary>
    /// Set in Awake, so it is null before then, and a second copy in the scene would replace the
    /// first.
    /// </summary>
    public static BossCutScene Instance { get; private set; }

    void Awake () {
        Instance = this;
    }

	// Update is called once per frame
	void Update () {
	
	}
    
    public void ShowCutscene(string name, Elemental elemental, int AttackPower) {
        // 머리 위 bar 색 입히기
        switch (elemental)
        {
            case Elemental.Blue:
                ElementalForHPBarSprite.spriteName = "ability06";
                break;
            case Elemental.Red:
                ElementalForHPBarSprite.spriteName = "ability01";
                break;
            case Elemental.Green:
                ElementalForHPBarSprite.spriteName = "ability02";
                break;
            case Elemental.Yellow:
                ElementalForHPBarSprite.spriteName = "ability03";
                break;
            case Elemental.Purple:
                ElementalForHPBarSprite.spriteName = "ability04";
                break;
            case Elemental.None:
                ElementalForHPBarSprite.spriteName = "ability05";
                break;
            // Any value outside the six listed elements gets the Blue sprite and logs an error.
            default:
                ElementalForHPBarSprite.spriteName = "ability06";
                DebugEx.LogError("invalid elemental");
                break;
        }

        StartCoroutine(Play());
    }

    IEnumerator Play() {
        this.warning.SetActive(true);
        this.warning.animation.Play();
        // Polls once per frame, so the background change and HP bar wait for the whole warning
        // clip.
        while (this.warning.animation.isPlaying) {
            yield return null;
        }
        this.warning.SetActive(false);

        // Needs an object named BackgroundManager in the scene, since GameObject.Find returns null
        // otherwise and GetComponent then throws.
        BackgroundManager backgroundManager = GameObject.Find("BackgroundManager").GetComponent<BackgroundManager>();
        backgroundManager.mSpeed = 0.3f;
        backgroundManager.accelSpeed = 1.0f;

        BossHPBarObj.SetActive(true);
    }
}
