using UnityEngine;
using UnityEngine.UI;

namespace DRAVOLIN.Managers
{
    /// <summary>
    /// Shows how many enemy cars are left in a driving mission.
    /// </summary>
    public class UiController : MonoBehaviour
    {
        public static UiController instance;
        public Text targetText;

        void Awake()
        {
            instance = this;
        }

        public void SetTargetUi(int carsLeft)
        {
            targetText.text = carsLeft.ToString();
        }
    }
}
