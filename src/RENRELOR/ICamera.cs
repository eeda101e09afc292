/*
 * Anything that can hand out the Unity Camera it works with.
 */
using UnityEngine;

namespace RENRELOR
{
    public interface ICamera
    {
        Camera Camera { get; }
    }
}
