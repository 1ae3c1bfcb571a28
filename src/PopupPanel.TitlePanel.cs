/*
 * Runs the title screen. ShowPanelPostProcess picks the regional logo, spawns the particle and
 * plane objects, and plays the girls animation to its end. It then plays the plane and logo
 * animations and, one second later, shows the start object and turns on the idle loop. From then
 * on, Update plays the idle sound every IdleClipPeriod seconds and starts the logo animation on
 * every other tick. HidePanel destroys the spawned objects and stops the loop, and OnClicked moves
 * on to the input or main panel.
 */
using UnityEngine;
using System.Collections;

public class TitlePanel : BasePanel
{
	public Transform ParticleObjPrefab;
	private GameObject ParticleObj;

	public Transform PlaneObjPrefab;
	private GameObject PlaneObj;

	public AudioClip IdleClip, ClickClip;
	public float IdleClipPeriod = 1.4f;
	public bool playIdleClip;

	public UITexture[] girls;

	public Animation GirlsAnim, PlaneAnim, LogoAnim;
	public GameObject StartObj;

    public UISprite logoSprite;
    public UISpriteAnimation logoSpriteAnim;
    public GameObject logoSpriteAnimObj;
    public Animation logoShine1, logoShine2, logoShine3;
    public Animation logoParticleAnim;
    private bool playLogo = true;

	/// <summary>
	/// Time collected for the idle loop. It starts at 0.2, so with the default 1.4 s period the
	/// first tick comes about 1.2 s after the loop is turned on.
	/// </summary>
	private float time;

	protected override void Start()
	{
		playIdleClip	= false;
		time = .2f;

        girls[0].mainTexture = ResourceManager.Instance.LoadIllust("002_01");
        girls[1].mainTexture = ResourceManager.Instance.LoadIllust("080_02");
        girls[2].mainTexture = ResourceManager.Instance.LoadIllust("011_00");
        girls[3].mainTexture = ResourceManager.Instance.LoadIllust("018_01");
        girls[4].mainTexture = ResourceManager.Instance.LoadIllust("004_00");
        girls[5].mainTexture = ResourceManager.Instance.LoadIllust("083_02");
        girls[6].mainTexture = ResourceManager.Instance.LoadIllust("047_00");
        girls[7].mainTexture = ResourceManager.Instance.LoadIllust("012_01");
        girls[8].mainTexture = ResourceManager.Instance.LoadIllust("079_02");
        girls[9].mainTexture = ResourceManager.Instance.LoadIllust("052_00");
		

	}

	protected override void Update()
	{
		if (playIdleClip)
		{
			time += Time.deltaTime;
			if (time > IdleClipPeriod)
			{
				// Subtracting the period keeps the leftover time, so the ticks do not drift with
				// frame length.
				time -= IdleClipPeriod;
				AudioManager.Instance.playSoundEffect(IdleClip, 1f);

                if (playLogo)
                {
                    StartCoroutine(PlayLogoAnim());
                }
                // playLogo starts true, so the logo plays on the first, third, fifth tick and so
                // on.
                playLogo = !playLogo;
			}
		}
	}

    private IEnumerator PlayLogoAnim()
    {
        if (!logoSpriteAnim.enabled)
        {
            logoSpriteAnim.enabled = true;
        }

        logoShine1.Play();
        logoSpriteAnim.Play();
        logoParticleAnim.Play();
                    
        // Waits for the sprite animation to finish, then plays the second shine and rewinds the
        // sprite animation to its first frame.
        while (logoSpriteAnim.isPlaying)
        {
            yield return null;
        }

        logoShine2.Play();
        logoSpriteAnim.ResetToBeginning();
        logoSpriteAnim.Pause();

        yield return new WaitForSeconds(0.2f);
        logoShine3.Play();
    }

	public void OnClicked()
    {
		// Goes to the input panel when the user has no nickname or no cards. When
		// UserData.Instance is null, both tests fail and it goes to the main panel.
		if ((UserData.Instance != null && UserData.Instance.Nickname == string.Empty) 
			|| (UserData.Instance != null && UserData.Instance.Cards.Count == 0))
        {
            MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_INPUT);
        }
        else
        {
            MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_MAIN);
        }
        AudioManager.Instance.playSoundEffect(ClickClip, 0.5f);
	}

	public void ShowAnimEnded()
	{
		DebugEx.LogError("ShowAnimEnded");
	}

	public override IEnumerator ShowPanelPostProcess()
	{
        if (GlobalVariables.areaCode == AreaCode.KR)
        {
            logoSprite.spriteName = "game_bi_kr";
            logoSpriteAnim.namePrefix = "eff_logo_kr";
        }
        else if (GlobalVariables.areaCode == AreaCode.JP)
        {
            logoSprite.spriteName = "game_bi_jp";
            logoSprite.MakePixelPerfect();
            logoSprite.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
            logoSpriteAnim.namePrefix = "eff_logo_jp";
            // For JP, the static sprite is resized pixel-perfect and scaled to 0.65, and the
            // animated logo object is hidden.
            logoSpriteAnim.gameObject.SetActive(false);
        }

		ParticleObj = ((Transform)Instantiate(ParticleObjPrefab)).gameObject;
		PlaneObj = ((Transform)Instantiate(PlaneObjPrefab)).gameObject;

		GirlsAnim.Play();

		while (GirlsAnim.isPlaying)
		{
			yield return null;
		}

		PlaneAnim.Play();
		LogoAnim.Play();

		yield return new WaitForSeconds(1f);

		StartObj.SetActive(true);
		playIdleClip	= true;

		yield return null;



	}

	public override void ShowPanel()
	{
		base.ShowPanel();

		MainMenuPanelManager.Instance.EnableTabBtns(false);
	}


	public override void HidePanel()
	{
		base.HidePanel();

		MainMenuPanelManager.Instance.EnableTabBtns(true);

		Destroy(ParticleObj);
		Destroy(PlaneObj);
		playIdleClip	= false;

	}
}
