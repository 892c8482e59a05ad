// Stand-in for the Unity engine's physics, animation, audio, camera, input and saved settings.
// Nothing is rendered or heard: an AudioSource reports the name of each clip that it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    /// <summary>
    /// A box of the given size around its object's position, not turned with it.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 distance = transform.position - other.transform.position;
            return MathF.Abs(distance.x) * 2f < size.x + other.size.x
                && MathF.Abs(distance.y) * 2f < size.y + other.size.y
                && MathF.Abs(distance.z) * 2f < size.z + other.size.z;
        }
    }

    public class Collision
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class Animator : Component
    {
        /// <summary>
        /// The bools set, and each trigger set as true.
        /// </summary>
        public Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        /// <summary>
        /// Told the name of each clip played, since there is no sound device here.
        /// </summary>
        public static event Action<string> played;

        public void Play()
        {
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            played?.Invoke(clip.name);
        }
    }

    public class Camera : Component
    {
    }

    public class RectTransform : Component
    {
        public Quaternion localRotation = Quaternion.identity;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>
    /// Kept in memory for the program's run; a missing key reads 0.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        static Dictionary<string, float> floats = new Dictionary<string, float>();

        public static int GetInt(string key)
        {
            return ints.GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static float GetFloat(string key)
        {
            return floats.GetValueOrDefault(key);
        }

        public static void SetFloat(string key, float value)
        {
            floats[key] = value;
        }
    }

    /// <summary>
    /// The values of Unity's key codes; a letter's code is its lower-case character.
    /// </summary>
    public enum KeyCode
    {
        Space = 32,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        LeftShift = 304
    }

    /// <summary>
    /// Keys pressed between two frames are down during the next frame only.
    /// </summary>
    public static class Input
    {
        static List<KeyCode> pressed = new List<KeyCode>();
        static List<KeyCode> down = new List<KeyCode>();
        static string typed = "";

        public static string inputString { get; private set; } = "";

        public static bool anyKeyDown
        {
            get { return down.Count > 0; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static void Press(KeyCode key, string text)
        {
            pressed.Add(key);
            typed += text;
        }

        internal static void NextFrame()
        {
            (down, pressed) = (pressed, down);
            pressed.Clear();
            inputString = typed;
            typed = "";
        }
    }
}
