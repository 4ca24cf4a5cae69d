/*
 * Serializable set of integer reward and penalty amounts, editable in the Inspector, with no logic
 * of its own.
 */
using UnityEngine;

namespace DRAVOLIN.Managers
{
    [System.Serializable]
    public class RewardValues
    {
        public int ObjectiveReward;
        public int LevelCompleteReward;
        public int LevelAttemptReward;
        public int KillReward;
        public int CivilianDeathPenalty;
        public int RemainingTimeReward;
    }
}
