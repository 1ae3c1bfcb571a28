/*
 * Queues achievement indices and shows them one at a time: in any frame where the attached
 * animation is not playing, the next title is put on the label and the animation is played.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementNoti : MonoBehaviour
{
	public UILabel AchievementNameLabel = null;

	Queue<int> achievementQueue = new Queue<int>();

	public void ShowAchievement(int achievementIdx)
	{
		achievementQueue.Enqueue(achievementIdx);
	}

	void Update()
	{
		if (achievementQueue.Count > 0 && !animation.isPlaying)
		{
			SetLabel(achievementQueue.Dequeue());

			animation.Play();
		}
	}

	void SetLabel(int idx)
	{
		string achievementTitle = LanguageData.AchievementTitle(idx);

		AchievementNameLabel.text = achievementTitle;
	}
}
