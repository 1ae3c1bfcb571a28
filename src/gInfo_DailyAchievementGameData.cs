/*
 * Picks out the server-supplied daily achievement rows whose start date is today and converts each
 * into a _DailyAchievement record. The current time comes from LAUtils.CurrentDateTime, and a
 * missing table or data array yields an empty list rather than null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class gInfo_DailyAchievementGameData
{
    private gInfo_DailyAchievementInfoz infoz;

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="aInfoz">서버 관리 - 일간 도전과제 정보 인포즈</param>
    public gInfo_DailyAchievementGameData(gInfo_DailyAchievementInfoz aInfoz)
    {
        infoz = aInfoz;
    }

    public List<_DailyAchievement> GetTodayDailyAchievements()
    {
        DateTime now = LAUtils.CurrentDateTime;
        List<_DailyAchievement> returnValue = new List<_DailyAchievement>();

        // Returning an empty list lets callers iterate without a null check.
        if(infoz == null)
        {
            return returnValue;
        }

        if(infoz.dataArray == null)
        {
            return returnValue;
        }

        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            // Only an exact year, month and day match counts, so a row dated yesterday is dropped.
            if(
                infoz.dataArray[i].nStart_Year == now.Year
                && infoz.dataArray[i].nStart_Month == now.Month
                && infoz.dataArray[i].nStart_Day == now.Day
                )
            {
                _DailyAchievement addData = new _DailyAchievement();
                addData.nIdx = infoz.dataArray[i].nIdx;
                addData.nIsApply = infoz.dataArray[i].nIsApply;
                // nNow is set to 1 for every record built here rather than copied from the row.
                addData.nNow = 1;
                addData.nStart_Year = infoz.dataArray[i].nStart_Year;
                addData.nStart_Month = infoz.dataArray[i].nStart_Month;
                addData.nStart_Day = infoz.dataArray[i].nStart_Day;
                addData.nDailyAchievementInfozIdx = infoz.dataArray[i].nDailyAchievementInfozIdx;
                returnValue.Add(addData);

                DebugEx.Log("DAILY ACHIEVEMENT: <color=#00ff00>" + addData.nIdx.ToString() + "</color>");
            }
        }


        return returnValue;
    }
}
