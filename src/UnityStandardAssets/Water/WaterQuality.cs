/*
 * Water quality levels, where a higher quality has a larger value.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
    public enum WaterQuality
    {
        High = 0x2,
        Medium = 0x1,
        Low = 0x0,
    }
}
