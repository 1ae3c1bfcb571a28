/*
 * Checks the shared core statics: the send-state stack in NetworkManager, LAUtils time conversion
 * and its server clock, the GlobalVariables singleton and its load handlers, MissionType
 * numbering, and act lookup for stages. The tests work on process-wide state such as
 * GlobalVariables.Instance and FrameLoop. That is why several of them reset the frame loop or pop
 * all send states before they assert anything.
 */
using System;
using Xunit;

public class CoreTests
{
    [Fact]
    public void SendingStaysOnDuringRaidAndTutorial()
    {
        // Clear the frame loop and any send states left by earlier tests, so that canSend starts
        // out true.
        UnityEngine.FrameLoop.Reset();
        NetworkManager.PopAllSendState();

        GlobalVariables.Instance.MissionType = MissionType.Raid;
        // Pushing false during a Raid leaves canSend true, and the same holds for Tutorial below.
        // Only the Story push turns sending off.
        NetworkManager.PushSendState(false);
        Assert.True(NetworkManager.canSend);

        GlobalVariables.Instance.MissionType = MissionType.Tutorial;
        NetworkManager.PushSendState(false);
        Assert.True(NetworkManager.canSend);

        GlobalVariables.Instance.MissionType = MissionType.Story;
        NetworkManager.PushSendState(false);
        Assert.False(NetworkManager.canSend);

        // One call undoes all three pushes at once, whatever mission type is current.
        NetworkManager.PopAllSendState();
        Assert.True(NetworkManager.canSend);
    }

    [Fact]
    public void ServerTimestampTurnsIntoLocalTimeAndBack()
    {
        // The Unix origin in UTC must map to 0.
        Assert.Equal(0L, LAUtils.Epoch1000FromDateTime(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)));

        DateTime local = new DateTime(2015, 6, 1, 12, 30, 15, 250, DateTimeKind.Local);
        long stamp = LAUtils.Epoch1000FromDateTime(local);
        // The 250 milliseconds must survive the round trip, so the stamp keeps sub-second
        // precision and comes back as local time.
        Assert.Equal(local, LAUtils.LocalTimeFromEpoch1000(stamp));
    }

    [Fact]
    public void CurrentTimeFollowsTheServerClock()
    {
        LAUtils.SetServerTime(LAUtils.Epoch1000FromDateTime(DateTime.Now.AddHours(1)));
        double ahead = (LAUtils.CurrentDateTime - DateTime.Now).TotalMinutes;
        // Put the server clock back to now, so later tests don't run an hour ahead.
        LAUtils.SetServerTime(LAUtils.Epoch1000FromDateTime(DateTime.Now));

        // The 0.1-minute window allows for the time that passes between setting the clock and
        // reading it.
        Assert.InRange(ahead, 59.9, 60.1);
        Assert.InRange((LAUtils.CurrentDateTime - DateTime.Now).TotalSeconds, -1.0, 1.0);
    }

    [Fact]
    public void CheckExistMakesOneObjectThatLoadsAndThenRunsHandlers()
    {
        UnityEngine.FrameLoop.Reset();
        GlobalVariables.CheckExist();
        GlobalVariables first = GlobalVariables.Instance;
        // A second CheckExist must keep the existing object rather than make another one.
        GlobalVariables.CheckExist();
        Assert.Same(first, GlobalVariables.Instance);

        int fired = 0;
        GlobalVariables.Instance.AddLoadCompletedHandler(() => fired++);
        Assert.False(GlobalVariables.Instance.IsLoaded);
        Assert.Equal(0, fired);

        // Steps frames for up to 2 seconds until loading finishes, and the handler added before
        // loading fires exactly once.
        Assert.True(UnityEngine.FrameLoop.RunUntil(() => GlobalVariables.Instance.IsLoaded, 2f));
        Assert.Equal(1, fired);

        // Once loaded, a new handler runs at once and the old one does not run again.
        GlobalVariables.Instance.AddLoadCompletedHandler(() => fired += 10);
        // 1 from the first handler plus 10 from the new one gives 11.
        Assert.Equal(11, fired);
    }

    [Fact]
    public void MissionTypesShareTheTableNumbers()
    {
        // Callers compare (int)MissionType with the tables' nMissionType.
        Assert.Equal((int)MissionType.MT_STORY, (int)MissionType.Story);
        // SingleMission is another name for Story and has the same value.
        Assert.Equal(MissionType.SingleMission, MissionType.Story);
        Assert.Equal(1, (int)MissionType.Raid);
        Assert.Equal(7, (int)MissionType.Arbeit);
        Assert.Equal((int)NetDefine.MissionType.hard, (int)MissionType.HardMission);
    }

    [Fact]
    public void StagesPageWithinTheirAct()
    {
        // These pairs pin the mapping: stage 7 gives act 0 while stage 4 gives act 3, so the
        // result does not grow with the stage number.
        Assert.Equal(0, LAUtils.ActForStage(7));
        Assert.Equal(5, LAUtils.ActForStage(12));
        Assert.Equal(3, LAUtils.ActForStage(4));
    }
}
