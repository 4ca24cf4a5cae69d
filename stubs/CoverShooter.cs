// Stand-in for CoverShooter, the third-party character controller asset: plain components with the
// members the game's scripts read.
using UnityEngine;

namespace CoverShooter
{
    public class CharacterHealth : MonoBehaviour
    {
        public float Health = 100;
    }

    public class ThirdPersonCamera : MonoBehaviour { }
}
