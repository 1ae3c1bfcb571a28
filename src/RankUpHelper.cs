using UnityEngine;

/// <summary>
/// Rank-up notice on the quest and shop panels: the panel enables it when UserData reports a
/// rank-up since the last look, and it shows the new rank until it is closed.
/// </summary>
public class RankUpHelper : MonoBehaviour
{
	public UILabel RankLabel;

	/// <summary>
	/// Shows the notice with the player's current rank and plays its animation, if it has one.
	/// </summary>
	public void Enable()
	{
		gameObject.SetActive(true);

		if (RankLabel != null)
		{
			RankLabel.text = UserData.Instance.Rank.ToString();
		}

		if (animation != null)
		{
			animation.Play();
		}
	}

	/// <summary>
	/// Hides the notice; the close button calls this too.
	/// </summary>
	public void Disable()
	{
		gameObject.SetActive(false);
	}
}
