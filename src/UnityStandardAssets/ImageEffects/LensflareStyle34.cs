/*
 * Enumerates the lens flare styles: ghosting, anamorphic, or both combined.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public enum LensflareStyle34
    {
        Ghosting,
        Anamorphic,
        Combined,
    }
}
