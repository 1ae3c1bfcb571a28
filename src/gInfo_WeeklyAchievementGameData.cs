/*
 * Selects the server-supplied weekly achievement rows whose start-to-end range contains today and
 * copies each into a _WeeklyAchievement record. Today is read once from LAUtils.CurrentDateTime,
 * and a missing table or data array yields an empty list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class gInfo_WeeklyAchievementGameData
{
    private gInfo_WeeklyAchievementInfoz infoz;

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="aInfoz">서버 관리 - 주간 도전과제 정보 인포즈</param>
    public gInfo_WeeklyAchievementGameData(gInfo_WeeklyAchievementInfoz aInfoz)
    {
        infoz = aInfoz;
    }

    public List<_WeeklyAchievement> GetTodayWeeklyAchievements()
    {
        // Reading the time once keeps every row compared against the same moment.
        DateTime now = LAUtils.CurrentDateTime;
        List<_WeeklyAchievement> returnValue = new List<_WeeklyAchievement>();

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
            // Both bounds are inclusive and compared year first, then month, then day, working on
            // the separate fields without building a DateTime; for example, with today in month 5,
            // a row ending in a later month of the same year passes the end test whatever its day.
            if
                (
                    (
                        infoz.dataArray[i].nStart_Year < now.Year
                        || (
                            infoz.dataArray[i].nStart_Year == now.Year
                            && (
                                infoz.dataArray[i].nStart_Month < now.Month
                                || (
                                    infoz.dataArray[i].nStart_Month == now.Month
                                    && infoz.dataArray[i].nStart_Day <= now.Day
                                    )
                            )
                        )
                    )
                    && (
                        infoz.dataArray[i].nEnd_Year > now.Year
                        || (
                            infoz.dataArray[i].nEnd_Year == now.Year
                            && (
                                infoz.dataArray[i].nEnd_Month > now.Month
                                || (
                                    infoz.dataArray[i].nEnd_Month == now.Month
                                    && infoz.dataArray[i].nEnd_Day >= now.Day
                                )
                            )
                        )
                    )
                )
            {
                _WeeklyAchievement addData = new _WeeklyAchievement();
                addData.nIdx = infoz.dataArray[i].nIdx;
                addData.nIsApply = infoz.dataArray[i].nIsApply; 
                // nNow is fixed at 1 for every record, not taken from the row.
                addData.nNow = 1;
                addData.nStart_Year = infoz.dataArray[i].nStart_Year; 
                addData.nStart_Month = infoz.dataArray[i].nStart_Month; 
                addData.nStart_Day = infoz.dataArray[i].nStart_Day;
                // The end fields are copied unchanged, so each record carries the range that
                // passed the test.
                addData.nEnd_Year = infoz.dataArray[i].nEnd_Year; 
                addData.nEnd_Month = infoz.dataArray[i].nEnd_Month;
                addData.nEnd_Day = infoz.dataArray[i].nEnd_Day;
                addData.nWeeklyAchievementInfozIdx = infoz.dataArray[i].nWeeklyAchievementInfozIdx;
                returnValue.Add(addData);

                // Logs each selected nIdx wrapped in a color markup tag for the console.
                DebugEx.Log("WEEKLY ACHIEVEMENT: <color=#ffff00>" + addData.nIdx.ToString() + "</color>");
            }
        }

        return returnValue;
    }
}
