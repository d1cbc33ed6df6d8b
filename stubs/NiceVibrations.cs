// Stand-in for the NiceVibrations haptics package: logs each haptic asked for.
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { Selection }

    public static class MMVibrationManager
    {
        public static void Haptic(HapticTypes type) => Debug.Log("Haptic: " + type);
    }
}
