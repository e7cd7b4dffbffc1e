// Stand-in for the Unity engine, written from the scripts' use: animator, sound, sprites, text
// meshes and particles. Nothing is drawn or heard; each trigger, state and sound prints one line.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int fullPathHash;
    }

    // Keeps the state it was told; plays no clips.
    public class Animator : Component
    {
        public string state = "";
        public float normalizedTime;
        Dictionary<string, bool> bools;

        public void SetTrigger(string name) => EngineLoop.Print($"[{gameObject.name}] animator trigger {name}");

        public void SetBool(string name, bool value)
        {
            bools = bools ?? new Dictionary<string, bool>();
            if (bools.GetValueOrDefault(name) == value)
                return;
            bools[name] = value;
            EngineLoop.Print($"[{gameObject.name}] animator {name} = {value}");
        }

        public void Play(string stateName)
        {
            state = stateName;
            normalizedTime = 0;
            EngineLoop.Print($"[{gameObject.name}] animator play {stateName}");
        }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            this.normalizedTime = normalizedTime;
            EngineLoop.Print($"[{gameObject.name}] animator play {stateNameHash} at {normalizedTime:0.00}");
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            int hash = 17;
            foreach (char c in state)
                hash = hash * 31 + c;
            return new AnimatorStateInfo { fullPathHash = hash };
        }
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public AudioMixerGroup outputAudioMixerGroup;

        static string Muted => AudioListener.volume == 0 ? " (muted)" : "";

        public void Play() => EngineLoop.Print($"[{gameObject.name}] play {clip?.name} on {outputAudioMixerGroup?.name}{Muted}");

        public void PlayOneShot(AudioClip clip) => EngineLoop.Print($"[{gameObject.name}] sound {clip?.name}{Muted}");
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public int sortingOrder;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class ParticleSystem : Component
    {
        public bool emitting = true;
        public float lifetime = 1;

        public EmissionModule emission => new EmissionModule { system = this };
        public MainModule main => new MainModule { startLifetime = new MinMaxCurve { constant = lifetime } };

        // The module writes through to its system.
        public struct EmissionModule
        {
            internal ParticleSystem system;

            public bool enabled { get => system.emitting; set => system.emitting = value; }
        }

        public struct MainModule
        {
            public MinMaxCurve startLifetime;
        }

        public struct MinMaxCurve
        {
            public float constant;
        }
    }
}
