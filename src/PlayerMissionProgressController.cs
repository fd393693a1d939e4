using System.Collections.Generic;

/// <summary>
/// Holds the player's mission progress and hands it out for the mission list.
/// </summary>
public class PlayerMissionProgressController
{
    public List<MissionProgress> missionProgresses = new List<MissionProgress>();

    public class MissionProgress
    {
        public int missionId;
        public int progress;
        public int goal;
        public bool rewardClaimed;

        public bool IsGoalReached { get { return progress >= goal; } }
    }

    public class MissionProgressWithPayload
    {
        public MissionProgress missionProgress;

        public MissionProgressWithPayload(MissionProgress missionProgress)
        {
            this.missionProgress = missionProgress;
        }
    }

    /// <summary>
    /// A new list, one entry per mission progress held, so that sorting it leaves the held
    /// order alone.
    /// </summary>
    public List<MissionProgressWithPayload> getPlayerMissionProgressList()
    {
        var list = new List<MissionProgressWithPayload>();
        foreach (var missionProgress in missionProgresses)
            list.Add(new MissionProgressWithPayload(missionProgress));
        return list;
    }

    /// <summary>
    /// Missions whose goal is reached and whose reward is not yet claimed come first, then those
    /// still in progress, then the claimed ones; the mission id breaks ties.
    /// </summary>
    public class PlayerMissionProgressComparer : IComparer<MissionProgressWithPayload>
    {
        public int Compare(MissionProgressWithPayload x, MissionProgressWithPayload y)
        {
            int rank = _Rank(x.missionProgress).CompareTo(_Rank(y.missionProgress));
            return rank != 0 ? rank : x.missionProgress.missionId.CompareTo(y.missionProgress.missionId);
        }

        static int _Rank(MissionProgress progress)
        {
            if (progress.rewardClaimed)
                return 2;
            return progress.IsGoalReached ? 0 : 1;
        }
    }
}
