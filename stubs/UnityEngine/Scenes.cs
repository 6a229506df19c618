// Stand-in for UnityEngine.SceneManagement and AsyncOperation: scenes are builders registered by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        internal bool sync;

        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<int, string> indexes = new Dictionary<int, string>();
        static readonly List<AsyncOperation> pending = new List<AsyncOperation>();
        static Scene active;

        public static void Register(string name, Action build) { builders[name] = build; }
        public static void RegisterIndex(int index, string name) { indexes[index] = name; }
        public static Scene GetActiveScene() { return active; }

        // From a script the load happens at the end of the frame; from the host (outside a frame) at once.
        public static void LoadScene(string sceneName)
        {
            if (!Known(sceneName))
                return;
            // Unity never loads inside the LoadScene call itself but on the next frame; loading at
            // once outside a frame happens only here.
            if (Engine.inFrame)
                pending.Add(new AsyncOperation { scene = sceneName, sync = true });
            else
                Activate(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            string name = NameOf(sceneBuildIndex);
            if (name != null)
                LoadScene(name);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Known(sceneName))
                return null;
            AsyncOperation op = new AsyncOperation { scene = sceneName };
            pending.Add(op);
            return op;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            string name = NameOf(sceneBuildIndex);
            return name == null ? null : LoadSceneAsync(name);
        }

        static bool Known(string name)
        {
            if (name != null && builders.ContainsKey(name))
                return true;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return false;
        }

        static string NameOf(int index)
        {
            if (indexes.TryGetValue(index, out string name))
                return name;
            Debug.LogError("Cannot load scene: Invalid scene index " + index + ".");
            return null;
        }

        static void Activate(string name)
        {
            Engine.UnloadScene();
            active = new Scene { name = name };
            Engine.Build(builders[name]);
        }

        // End of frame: direct loads go at once; the first async load climbs 0.1 a frame to 0.9,
        // then activates on a later frame once allowSceneActivation is true.
        internal static void ProcessLoads()
        {
            AsyncOperation sync = pending.Find(o => o.sync);
            if (sync != null)
            {
                pending.Remove(sync);
                Activate(sync.scene);
                sync.progress = 1f;
                sync.isDone = true;
                return;
            }
            if (pending.Count == 0)
                return;
            AsyncOperation op = pending[0];
            if (op.progress < 0.9f)
                op.progress = Math.Min(0.9f, op.progress + 0.1f);
            else if (op.allowSceneActivation)
            {
                pending.RemoveAt(0);
                Activate(op.scene);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        internal static void Reset()
        {
            pending.Clear();
            active = new Scene();
        }
    }
}
