using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Achievement list: the basic achievements, then today's daily and this week's weekly ones; a
/// claimed reward rebuilds the list.
/// </summary>
public class AchievementPanel : BasePanel
{
	public CustomDraggablePanel dragPanel;

	public override void ShowPanel()
	{
		base.ShowPanel();

		SetAchievements();
	}

	/// <summary>
	/// Row indices run through the basic table first, then the daily list, then the weekly list;
	/// daily and weekly rows are claimed by their server-managed index (nIdx).
	/// </summary>
	void SetAchievements()
	{
		List<_DailyAchievement> dailyList = AchievementHelper.GetDailyAchievementInfoz();
		List<_WeeklyAchievement> weeklyList = AchievementHelper.GetWeeklyAchievementInfoz();
		int basicCount = GameData.achievements.Size;

		dragPanel.Init(basicCount + dailyList.Count + weeklyList.Count, (UIListItem item, int index) => {
			AchievementItem script = item.Target.GetComponent<AchievementItem>();

			if (index < basicCount)
			{
				script.InitBasic(GameData.achievements.GetAcheievement(index), SetAchievements);
			}
			else if (index < basicCount + dailyList.Count)
			{
				_DailyAchievement daily = dailyList[index - basicCount];
				script.InitDaily(daily.nIdx, GameData.dailyAchievements.GetDailyAcheievement(daily.nDailyAchievementInfozIdx), SetAchievements);
			}
			else
			{
				_WeeklyAchievement weekly = weeklyList[index - basicCount - dailyList.Count];
				script.InitWeekly(weekly.nIdx, GameData.weeklyAchievements.GetWeeklyAcheievement(weekly.nWeeklyAchievementInfozIdx), SetAchievements);
			}
		});
		dragPanel.ResetPosition();
	}
}
