/*
 * Two-level tweak mode choice, Basic or Complex, for image effect settings.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public enum TweakMode34
    {
        Basic,
        Complex,
    }
}
