/*
 * Three-way HDR bloom setting: Auto, forced On, or forced Off.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public enum HDRBloomMode
    {
        Auto,
        On,
        Off,
    }
}
