// Stand-in for Thinksquirrel's CameraShake utility. Cameras draw nothing here, so a shake only counts itself.
using UnityEngine;

namespace ThinksquirrelSoftware.Utilities
{
    public class CameraShake : MonoBehaviour
    {
        public static int shakeCount;

        public static void Shake()
        {
            shakeCount++;
        }
    }
}
