/*
 * Enumerates the two blend modes for combining bloom with the screen.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public enum BloomScreenBlendMode
    {
        Screen,
        Add,
    }
}
