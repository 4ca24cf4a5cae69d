using UnityEngine;

namespace DRAVOLIN.Managers
{
    /// <summary>
    /// Opens the player's mail app with a message to the feedback address.
    /// </summary>
    public class mMailMessenger : MonoBehaviour
    {
        public string email;
        public string subject;

        public void SendEmail()
        {
            Application.OpenURL("mailto:" + email + "?subject=" + System.Uri.EscapeDataString(subject));
        }
    }
}
