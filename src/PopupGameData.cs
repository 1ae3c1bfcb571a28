/*
 * Builds the list of popups to show at one screen position. BuildPopupData keeps the rows whose
 * nPos equals the position's enum value and whose date window contains the current time. Call it
 * before reading popupInfozDataList, which it clears and refills each time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PopupGameData
{
    public enum PopupPos
    {
        Main,
        Shop,
    }

    private PopupInfoz infoz = null;
    public List<PopupInfozData> popupInfozDataList = new List<PopupInfozData>();

    public PopupGameData(PopupInfoz aInfoz)
    {
        infoz = aInfoz;
    }

    public void BuildPopupData(PopupPos popupPos)
    {
        DateTime now = LAUtils.CurrentDateTime;
        popupInfozDataList.Clear();

        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i].nPos == (int)popupPos)
            {
                // The window is inclusive, opening at midnight on the start day and closing at
                // 23:59:59 on the end day, so a popup whose start and end are the same day shows
                // for that whole day; invalid date fields make the constructor throw.
                DateTime start = new DateTime(infoz.dataArray[i].nStart_Year, infoz.dataArray[i].nStart_Month, infoz.dataArray[i].nStart_Day, 0, 0, 0);
                DateTime end = new DateTime(infoz.dataArray[i].nEnd_Year, infoz.dataArray[i].nEnd_Month, infoz.dataArray[i].nEnd_Day, 23, 59, 59);

                if (now >= start && now <= end)
                {
                    popupInfozDataList.Add(infoz.dataArray[i]);
                }
            }
        }
    }
}
