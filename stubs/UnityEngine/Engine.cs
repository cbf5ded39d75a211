// Stand-in for the Unity player loop: scenes and prefabs as the player registers them, frames
// (Start, FixedUpdate, Update, coroutines, scene loads), input delivery, Time, SceneManager,
// Resources and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Loader;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        /// <summary>The scenes by build index: each builds its objects.</summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        /// <summary>The prefabs that Resources loads, by path.</summary>
        public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<int, AsyncOperation>> loads = new List<KeyValuePair<int, AsyncOperation>>();
        static bool building;

        /// <summary>
        /// Unity's iOS player links native plug-ins into the app: the ad SDK's __Internal functions
        /// come from the stand-in library built beside this one.
        /// </summary>
        [ModuleInitializer]
        internal static void LinkNativePlugins()
        {
            AssemblyLoadContext.Default.ResolvingUnmanagedDll += (assembly, name) =>
                name == "__Internal" ? NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, "libads.so")) : IntPtr.Zero;
        }

        /// <summary>Every object of the scene, parents before their children, in sibling order.</summary>
        public static IEnumerable<GameObject> objects
        {
            get { return roots.ToList().SelectMany(Tree); }
        }

        static IEnumerable<GameObject> Tree(Transform transform)
        {
            return new[] { transform.gameObject }.Concat(transform.children.ToList().SelectMany(Tree));
        }

        /// <summary>
        /// Builds objects as a scene file holds them: Awake runs once all of them are set up.
        /// </summary>
        static void Build(Action build)
        {
            bool outer = building;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = outer;
            }
            roots.ToList().ForEach(root => Wake(root.gameObject));
        }

        /// <summary>
        /// Registers a prefab: it is in no scene, and its scripts wake only in an instance of it.
        /// </summary>
        public static void Prefab(string path, Func<GameObject> build)
        {
            Build(() =>
            {
                prefabs[path] = build();
                roots.Remove(prefabs[path].transform);
            });
        }

        internal static void Wake(GameObject obj)
        {
            if (building)
            {
                return;
            }
            foreach (GameObject each in Tree(obj.transform).ToList())
            {
                foreach (MonoBehaviour script in each.GetComponents<MonoBehaviour>().Where(s => !s.awoken && each.activeInHierarchy))
                {
                    script.awoken = true;
                    script.Call("Awake");
                }
            }
        }

        /// <summary>
        /// Destroys the scene's objects but those kept by DontDestroyOnLoad, then builds the scene.
        /// </summary>
        public static void LoadScene(int index)
        {
            roots.Where(root => !root.gameObject.kept).ToList().ForEach(root => Object.Destroy(root.gameObject));
            Build(scenes[index]);
        }

        internal static AsyncOperation LoadSceneAsync(int index)
        {
            var operation = new AsyncOperation();
            loads.Add(new KeyValuePair<int, AsyncOperation>(index, operation));
            return operation;
        }

        /// <summary>
        /// One frame of 0.02 s: Start, one FixedUpdate step, Update, coroutines, then scene loads.
        /// </summary>
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            List<MonoBehaviour> scripts = objects.Where(obj => obj.activeInHierarchy).SelectMany(obj => obj.GetComponents<MonoBehaviour>()).ToList();
            foreach (string message in new[] { "Start", "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour script in scripts.Where(s => s && s.isActiveAndEnabled && s.started == (message != "Start")))
                {
                    script.started = true;
                    script.Call(message);
                }
            }
            routines.RemoveAll(routine => !routine.owner);
            foreach (Routine routine in routines.ToList().Where(r => r.owner && r.owner.gameObject.activeInHierarchy && r.Ready()))
            {
                Step(routine);
            }
            foreach (var load in loads.ToList())
            {
                load.Value.progress = 0.9f;
                if (load.Value.allowSceneActivation)
                {
                    loads.Remove(load);
                    LoadScene(load.Key);
                    load.Value.progress = 1;
                    load.Value.isDone = true;
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            bool more = false;
            Run(() => more = routine.body.MoveNext());
            if (!more)
            {
                routines.Remove(routine);
            }
            else if (routine.body.Current is WaitForSeconds wait)
            {
                routine.until = Time.time + wait.seconds;
            }
        }

        /// <summary>A running coroutine: its script, its body and when a WaitForSeconds ends.</summary>
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;

            public bool Ready()
            {
                switch (body.Current)
                {
                    case AsyncOperation operation:
                        return operation.isDone;
                    case CustomYieldInstruction instruction:
                        return !instruction.keepWaiting;
                    case WaitForSeconds:
                        return Time.time >= until;
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Delivers an input event to the first object, from the target up through its parents,
        /// that has a handler of that kind, as Unity's event system does.
        /// </summary>
        public static void Send<T>(GameObject target, Action<T> handle)
        {
            for (Transform transform = target.transform; transform != null; transform = transform.parent)
            {
                T[] handlers = transform.gameObject.GetComponents<T>();
                foreach (T handler in handlers)
                {
                    Run(() => handle(handler));
                }
                if (handlers.Length > 0)
                {
                    return;
                }
            }
        }

        /// <summary>What a script throws is printed, as Unity logs it, and the loop goes on.</summary>
        internal static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception cause = e is TargetInvocationException ? e.InnerException : e;
                Debug.LogError(cause.GetType().Name + ": " + cause.Message);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime
        {
            get { return 0.02f; }
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>The asset is null for a path no prefab is registered under.</summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            GameObject prefab;
            Engine.prefabs.TryGetValue(path, out prefab);
            return new ResourceRequest { asset = prefab as T, isDone = true };
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.LoadScene(sceneBuildIndex);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return Engine.LoadSceneAsync(sceneBuildIndex);
        }
    }
}
