/*
 * Holds a table of rows as a Unity asset. dataArray carries the rows, and the sheet and worksheet
 * names are serialized but hidden in the inspector, with properties exposing them. OnEnable
 * replaces a null array with an empty one, so readers can iterate without a null check. Each row
 * keeps its values in private serialized fields, so Unity stores them, and exposes them through
 * plain get/set properties. A row has an index, a weekly achievement index, an int flag, and start
 * and end dates split into year, month and day.
 */
using UnityEngine;
using System;

[System.Serializable]

public class gInfo_WeeklyAchievementInfoz : ScriptableObject
{
	public gInfo_WeeklyAchievementInfozData[] dataArray;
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
			dataArray = new gInfo_WeeklyAchievementInfozData[0];
		}
	}
}

[System.Serializable]

public class gInfo_WeeklyAchievementInfozData : object
{
	/// <summary>
	/// Date parts are stored as separate ints, with no validation or conversion to a date type.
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
