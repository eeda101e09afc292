/*
 * Main camera service, adding a layer mask to its Camera.
 */
using UnityEngine;

namespace RENRELOR
{
    public interface IMainCamera : IStatic, ICamera
    {
        LayerMask Mask { get; }
    }
}
