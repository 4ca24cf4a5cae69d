using UnityEngine;

namespace DRAVOLIN.Managers
{
    /// <summary>
    /// Shows a rewarded ad and grants its reward once it has been watched.
    /// </summary>
    public class mRewardedVideo : MonoBehaviour
    {
        public static mRewardedVideo instance;

        void Awake()
        {
            instance = this;
        }

        public void ShowRewardedVideoType(string type)
        {
            if (type == "revive")
            {
                AdsPlugin.Instance.showRewardedAd(Revive);
            }
        }

        /// <summary>
        /// Uses up the level's revive and lets play go on from where the panel froze it.
        /// </summary>
        void Revive()
        {
            GameManager gm = GameManager.instance;
            gm.revived = true;
            gm.RevivePanel.SetActive(false);
            gm.indicatorCanvas.SetActive(true);
            Time.timeScale = 1;
            gm.onRevive.Invoke();
        }
    }
}
