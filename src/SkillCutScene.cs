using UnityEngine;
using System.Collections;

public class SkillCutScene : MonoBehaviour {
	#region Public Field

    public GameObject Effect;
    public UITexture GirlTexture;
    public AudioClip skillCutSceneClip;
    #endregion

    #region Property
    public float Duration
    {
        get
        {
            return Effect.animation.clip.length;
        }
    }
    #endregion

	// Update is called once per frame
	void Update () {
	
	}

    public void ShowCutscene(int idx)
    {
        GirlTexture.mainTexture = ResourceManager.Instance.LoadGirlTexture(idx);

        Effect.SetActive(true);
        StartCoroutine(Play());
    }

	/// <summary>
	/// Steps the animation by real time and samples it manually, so it still plays when
	/// Time.timeScale is 0.
	/// </summary>
	public IEnumerator Play() {
        AudioManager.Instance.playSoundEffect(skillCutSceneClip, 1);

		float time = 0.0f;
		float timeAtLastFrame = Time.realtimeSinceStartup;
		
		AnimationState state = Effect.animation[Effect.animation.clip.name];

		Effect.animation.Play();

		// Clamp the time
		while (time < Effect.animation.clip.length)
		{
			// Sample the animation at this exact point in time
			state.time = time;
			state.enabled = true;

			Effect.animation.Sample();

			state.enabled = false;
			
			// Wait until next frame
			yield return null;
			
			// Calculate the time we have advanced
			time += Time.realtimeSinceStartup - timeAtLastFrame;
			timeAtLastFrame = Time.realtimeSinceStartup;
		}

        Effect.SetActive(false);
	}
	
	/// <summary>
	/// The cut-scene has ended once Play deactivates Effect.
	/// </summary>
	public bool IsEnd()
	{
        return !Effect.activeSelf;
	}
}
