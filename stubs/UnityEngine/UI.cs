// Stand-in for Unity's UI, TextMeshPro and scene parts. Nothing is drawn: a text
// reports each change of its value, and a scene is built by the builder that play/ registers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float minValue;
        public float maxValue = 1f;
        float current;

        /// <summary>
        /// Kept within minValue..maxValue.
        /// </summary>
        public float value
        {
            get { return current; }
            set { current = Math.Clamp(value, minValue, maxValue); }
        }
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            List<Action> listeners = new List<Action>();

            public void AddListener(Action listener)
            {
                listeners.Add(listener);
            }

            public void Invoke()
            {
                foreach (Action listener in listeners.ToArray())
                {
                    listener();
                }
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        string current = "";

        /// <summary>
        /// Told of each text whose value changes.
        /// </summary>
        public static event Action<TextMeshProUGUI> changed;

        public string text
        {
            get { return current; }
            set
            {
                if (value != current)
                {
                    current = value;
                    changed?.Invoke(this);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The code that builds each scene, by name, in place of scene files.
        /// </summary>
        public static Dictionary<string, Action> builders = new Dictionary<string, Action>();

        /// <summary>
        /// The current scene's objects end at the end of this frame, then the named one is built.
        /// </summary>
        public static void LoadSceneAsync(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
        }
    }
}
