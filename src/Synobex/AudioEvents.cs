using System;
using UnityEngine;

namespace Synobex
{
    /// <summary>
    /// Sound requests that reach AudioBridge without a reference to it.
    /// </summary>
    public static class AudioEvents
    {
        public static event Action<Enum, Vector3> OnPlayFxAtPosition;
    }
}
