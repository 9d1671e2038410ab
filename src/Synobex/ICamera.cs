/*
 * Camera contract whose only member stops the camera from following.
 */
using UnityEngine;

namespace Synobex
{
    public interface ICamera
    {
        void StopFollowing();
    }
}
