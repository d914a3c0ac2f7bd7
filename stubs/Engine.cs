// Stand-in for the Unity engine, not the engine: the frame loop, coroutines, destroying and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.InputSystem;

namespace UnityEngine
{
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double resume_time;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static double clock;
        private static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<GameObject> pending_destroys = new List<GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static int frame;

        /// <summary>
        /// A new run: no objects, no time, no enabled input actions, the orders' generator at its seed.
        /// </summary>
        public static void Boot()
        {
            Clear();
            clock = 0;
            Random.generator = new System.Random(7);
            InputAction.enabled_actions.Clear();
            Keyboard.current.Release();
        }

        public static void Frame(float delta_time)
        {
            frame++;
            Time.deltaTime = delta_time;
            clock += delta_time;
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(awoken.Add))
            {
                Send(behaviour, "Awake");
            }
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(awoken.Contains).Where(started.Add))
            {
                Send(behaviour, "Start");
            }
            InputAction.Poll();
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(started.Contains))
            {
                Send(behaviour, "Update");
            }
            foreach (Routine routine in routines.ToList())
            {
                if (routine.owner == null || (routine.frame < frame && clock >= routine.resume_time && !Step(routine)))
                {
                    routines.Remove(routine);
                }
            }
            pending_destroys.ForEach(Remove);
            pending_destroys.Clear();
        }

        /// <summary>
        /// The components of type T on active objects, taken before any of them runs.
        /// </summary>
        internal static List<T> Active<T>()
        {
            return objects.Where(game_object => game_object.activeInHierarchy).SelectMany(game_object => game_object.components.OfType<T>()).ToList();
        }

        internal static void Clear()
        {
            objects.ToList().ForEach(Remove);
            awoken.Clear();
            started.Clear();
            routines.Clear();
            pending_destroys.Clear();
        }

        internal static void Destroy(GameObject target) => pending_destroys.Add(target);

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Step(routine))
            {
                routines.Add(routine);
            }
        }

        private static bool Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                return false;
            }
            routine.frame = frame;
            routine.resume_time = routine.body.Current is WaitForSeconds wait ? clock + wait.seconds : 0;
            return true;
        }

        private static void Remove(GameObject target)
        {
            target.transform.parent = null;
            foreach (GameObject member in target.Family())
            {
                member.components.OfType<MonoBehaviour>().Where(awoken.Contains).ToList().ForEach(behaviour => Send(behaviour, "OnDestroy"));
                member.is_destroyed = true;
                objects.Remove(member);
            }
        }

        /// <summary>
        /// Calls the named message on the most derived class that declares it, private ones included.
        /// </summary>
        private static void Send(MonoBehaviour behaviour, string message)
        {
            if (!messages.TryGetValue((behaviour.GetType(), message), out MethodInfo method))
            {
                const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(message, any, Type.EmptyTypes);
                }
                messages[(behaviour.GetType(), message)] = method;
            }
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene-building methods, by build index; the start registers its level as scene 0.
        /// </summary>
        public static Action[] buildList = new Action[0];

        /// <summary>
        /// Destroys every object of the current scene and builds the scene anew.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Clear();
            buildList[sceneBuildIndex]();
        }
    }
}
