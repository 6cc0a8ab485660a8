// Stand-in for the engine's audio package (FMODUnity, FMOD.Studio), not the package: an emitter
// prints one line in place of the audio device.
using System;
using UnityEngine;

namespace FMODUnity
{
    public class StudioEventEmitter : Component
    {
        public void Play() => Console.WriteLine($"[sound] {name} plays");
    }
}

namespace FMOD.Studio
{
    // Only here so that the namespace exists for the scripts' using lines.
    internal static class Namespace
    {
    }
}
