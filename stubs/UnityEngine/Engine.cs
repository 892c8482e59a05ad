// Stand-in for the Unity player's frame loop, which Unity itself does not expose: play/ and the
// tests call Step once a frame. It sends the scripts' messages, runs box-collider physics (overlaps
// only, no forces), the Invoke timers, the Destroy calls and scene loads.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending
        {
            public MonoBehaviour target;
            public string methodName;
            public float time;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static List<Object> destroyed = new List<Object>();
        internal static string sceneToLoad;
        static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();
        static bool loading;

        /// <summary>
        /// Runs one frame: Start then Update on the active scripts, physics, the due Invoke calls,
        /// this frame's Destroy calls and then a requested scene load.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Input.NextFrame();
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, "Update");
                }
            }
            Physics();
            foreach (Pending pending in invokes.ToArray())
            {
                pending.time -= deltaTime;
                if (pending.time <= 0f)
                {
                    invokes.Remove(pending);
                    if (pending.target.gameObject.inScene)
                    {
                        Send(pending.target, pending.methodName);
                    }
                }
            }
            foreach (Object obj in destroyed.ToArray())
            {
                // Only game objects can go through here: a component passed to Object.Destroy
                // fails this cast, while Unity removes just that component.
                Destroy((GameObject)obj);
            }
            destroyed.Clear();
            if (sceneToLoad != null)
            {
                Load();
            }
        }

        static void Load()
        {
            foreach (GameObject gameObject in objects)
            {
                gameObject.destroyed = true;
            }
            objects.Clear();
            invokes.Clear();
            contacts.Clear();
            string sceneName = sceneToLoad;
            sceneToLoad = null;
            loading = true;
            SceneManager.builders[sceneName]();
            loading = false;
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (gameObject.transform.parent == null)
                {
                    Wake(gameObject);
                }
            }
        }

        static void Destroy(GameObject gameObject)
        {
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }
        }

        static List<MonoBehaviour> ActiveBehaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects)
            {
                if (gameObject.inScene && gameObject.activeInHierarchy)
                {
                    foreach (Component component in gameObject.components)
                    {
                        if (component is MonoBehaviour behaviour)
                        {
                            behaviours.Add(behaviour);
                        }
                    }
                }
            }
            return behaviours;
        }

        /// <summary>
        /// Awake once, then OnEnable, on the scripts of every active object from root down.
        /// </summary>
        internal static void Wake(GameObject root)
        {
            if (loading || !root.inScene || !root.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in root.components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    if (!behaviour.awoken)
                    {
                        behaviour.awoken = true;
                        Send(behaviour, "Awake");
                    }
                    Send(behaviour, "OnEnable");
                }
            }
            foreach (Transform child in root.transform.children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        static void Send(MonoBehaviour behaviour, string methodName, params object[] arguments)
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        static void SendToAll(GameObject gameObject, string methodName, object argument)
        {
            foreach (Component component in gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    Send(behaviour, methodName, argument);
                }
            }
        }

        /// <summary>
        /// Two boxes that start to overlap send OnTriggerEnter to both sides when either is a
        /// trigger, else OnCollisionEnter; once for each entry.
        /// </summary>
        static void Physics()
        {
            // Unlike Unity, which sends these messages only when at least one side has a
            // Rigidbody, any two overlapping boxes get them here, and no Stay or Exit message is
            // ever sent.
            List<BoxCollider> colliders = new List<BoxCollider>(Object.FindObjectsOfType<BoxCollider>());
            HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider a = colliders[i];
                    BoxCollider b = colliders[j];
                    if (!a.Overlaps(b))
                    {
                        continue;
                    }
                    touching.Add((a, b));
                    if (contacts.Contains((a, b)))
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendToAll(a.gameObject, "OnTriggerEnter", b);
                        SendToAll(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        SendToAll(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        SendToAll(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
            }
            contacts = touching;
        }
    }
}
