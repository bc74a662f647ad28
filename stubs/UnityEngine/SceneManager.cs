// Stand-in for UnityEngine.SceneManagement: scenes are built by builders that the host registers (the
// example plays the Unity player's part); a load takes effect at the start of the next frame, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    /// <summary>
    /// Scene holds only a name here; Unity's Scene also carries buildIndex, path, isLoaded and a
    /// handle.
    /// </summary>
    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        internal static readonly List<string> loaded = new List<string>();
        static readonly List<(string name, LoadSceneMode mode)> requests = new List<(string, LoadSceneMode)>();
        static string active;
        internal static string BuildingScene { get { return building ?? active; } }
        static string building;

        /// <summary>Host side: the builder that makes the named scene's objects.</summary>
        public static void RegisterBuilder(string sceneName, Action build) { builders[sceneName] = build; }

        /// <summary>
        /// Until a Single load has run, and after Reset, the name here is null; a running Unity
        /// player always has an active scene with a name.
        /// </summary>
        public static Scene GetActiveScene() { return new Scene(active); }
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            requests.Add((sceneName, mode));
        }
        public static void UnloadScene(string sceneName)
        {
            foreach (var go in EngineLoop.LiveObjects())
                if (go.transform.parent == null && string.Equals(go.sceneName, sceneName, StringComparison.OrdinalIgnoreCase))
                    EngineLoop.DestroyNow(go);
            loaded.RemoveAll(n => string.Equals(n, sceneName, StringComparison.OrdinalIgnoreCase));
        }

        internal static void ProcessPending()
        {
            while (requests.Count > 0)
            {
                var (name, mode) = requests[0];
                requests.RemoveAt(0);
                if (mode == LoadSceneMode.Single)
                {
                    foreach (var go in EngineLoop.LiveObjects())
                        if (go.transform.parent == null && go.sceneName != EngineLoop.DontDestroyScene) EngineLoop.DestroyNow(go);
                    loaded.Clear();
                    active = name;
                }
                loaded.Add(name);
                building = name;
                EngineLoop.BeginDefer();
                try { builders[name](); }
                catch (Exception e) { EngineLoop.LogException(e); }
                finally { building = null; EngineLoop.EndDefer(); }
            }
        }
        internal static void Reset() { loaded.Clear(); requests.Clear(); active = null; }
    }
}
