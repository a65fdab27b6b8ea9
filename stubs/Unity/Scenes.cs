// Stand-in for Unity (UnityEngine.SceneManagement): scenes are builder functions registered by name.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        string sceneName;
        internal Scene(string name) { sceneName = name; }
        public string name => sceneName ?? "";
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();
        static Scene active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // Host API: build creates the scene's objects when the scene loads.
        public static void Register(string name, Action build) => builders[name] = build;

        public static Scene GetActiveScene() => active;

        // Destroys the roots not kept by DontDestroyOnLoad, builds the scene, makes it active, raises sceneLoaded.
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!Known(sceneName)) return;
            if (mode == LoadSceneMode.Single) Host.DestroyScene();
            // The scene is built during this call, while Unity's LoadScene finishes on the next
            // frame.
            builders[sceneName]();
            var scene = new Scene(sceneName);
            if (mode == LoadSceneMode.Single) active = scene;
            if (sceneLoaded == null) return;
            foreach (UnityAction<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
                try { handler(scene, mode); }
                catch (Exception e) { Debug.LogException(e); }
        }

        // The load happens at the start of the next frame; isDone is true from then on.
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!Known(sceneName)) return null;
            var op = new AsyncOperation();
            pending.Add((sceneName, mode, op));
            return op;
        }

        static bool Known(string sceneName)
        {
            if (sceneName != null && builders.ContainsKey(sceneName)) return true;
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            return false;
        }

        internal static void RunPending()
        {
            var now = pending.ToArray();
            pending.Clear();
            foreach (var (name, mode, op) in now) { LoadScene(name, mode); op.isDone = true; }
        }

        internal static void Clear() { pending.Clear(); active = default; sceneLoaded = null; }
    }
}
