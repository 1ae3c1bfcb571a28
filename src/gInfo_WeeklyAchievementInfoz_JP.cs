/*
 * Has the same layout as gInfo_WeeklyAchievementInfoz but uses its own asset and row types, so
 * data of the two kinds is stored and loaded separately. dataArray carries the rows, and OnEnable
 * swaps a null array for an empty one. The sheet and worksheet names are serialized but hidden in
 * the inspector and exposed through properties. Each row stores private serialized ints behind
 * plain get/set properties: an index, a weekly achievement index, an int flag, and start and end
 * dates split into year, month and day.
 */
using UnityEngine;
using System;

[System.Serializable]

public class gInfo_WeeklyAchievementInfoz_JP : ScriptableObject
{
	public gInfo_WeeklyAchievementInfoz_JPData[] dataArray;
	[SerializeField, HideInInspector]
	public string sheetName = string.Empty;
	[SerializeField, HideInInspector]
	public string worksheetName = string.Empty;
	[ExposeProperty]
	public string SheetName
	{
		get
		{
			return sheetName;
		}
		set
		{
			sheetName = value;
		}
	}
	[ExposeProperty]
	public string WorksheetName
	{
		get
		{
			return worksheetName;
		}
		set
		{
			worksheetName = value;
		}
	}
	
	void OnEnable()
	{
		if (dataArray == null)
		{
			dataArray = new gInfo_WeeklyAchievementInfoz_JPData[0];
		}
	}
}

[System.Serializable]

public class gInfo_WeeklyAchievementInfoz_JPData : object
{
	/// <summary>
	/// Date parts are kept as separate ints; this class neither validates nor combines them.
	/// </summary>
	[SerializeField]
	private int nend_day;
	[SerializeField]
	private int nend_month;
	[SerializeField]
	private int nend_year;
	[SerializeField]
	private int nidx;
	[SerializeField]
	private int nisapply;
	[SerializeField]
	private int nstart_day;
	[SerializeField]
	private int nstart_month;
	[SerializeField]
	private int nstart_year;
	[SerializeField]
	private int nweeklyachievementinfozidx;
	[ExposeProperty]
	public int nEnd_Day
	{
		get
		{
			return nend_day;
		}
		set
		{
			nend_day = value;
		}
	}
	[ExposeProperty]
	public int nEnd_Month
	{
		get
		{
			return nend_month;
		}
		set
		{
			nend_month = value;
		}
	}
	[ExposeProperty]
	public int nEnd_Year
	{
		get
		{
			return nend_year;
		}
		set
		{
			nend_year = value;
		}
	}
	[ExposeProperty]
	public int nIdx
	{
		get
		{
			return nidx;
		}
		set
		{
			nidx = value;
		}
	}
	[ExposeProperty]
	public int nIsApply
	{
		get
		{
			return nisapply;
		}
		set
		{
			nisapply = value;
		}
	}
	[ExposeProperty]
	public int nStart_Day
	{
		get
		{
			return nstart_day;
		}
		set
		{
			nstart_day = value;
		}
	}
	[ExposeProperty]
	public int nStart_Month
	{
		get
		{
			return nstart_month;
		}
		set
		{
			nstart_month = value;
		}
	}
	[ExposeProperty]
	public int nStart_Year
	{
		get
		{
			return nstart_year;
		}
		set
		{
			nstart_year = value;
		}
	}
	[ExposeProperty]
	public int nWeeklyAchievementInfozIdx
	{
		get
		{
			return nweeklyachievementinfozidx;
		}
		set
		{
			nweeklyachievementinfozidx = value;
		}
	}
}
