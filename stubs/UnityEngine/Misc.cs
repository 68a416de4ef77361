// Stand-in for the Unity engine, not the engine: settings, logging, sound, animation and
// physics bodies, with only the members that the game's scripts and the host call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Saved settings, kept in memory.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public class AudioClip
    {
        public string name;

        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class Sprite
    {
        public string name;

        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Prints the clip's name, unless the listener is paused.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!AudioListener.pause)
            {
                Debug.Log("sound: " + clip.name);
            }
        }
    }

    public class Animator : Behaviour
    {
        public string trigger;

        public void SetTrigger(string name)
        {
            trigger = name;
        }
    }

    /// <summary>
    /// Mass 1: a force changes the velocity, and each fixed step moves the body by it.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            velocity += force * Time.fixedDeltaTime;
        }
    }

    /// <summary>
    /// There are no colliders at work: the host delivers contacts.
    /// </summary>
    public class Collider : Component
    {
    }

    public class Collision
    {
        public readonly GameObject gameObject;

        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }
}
