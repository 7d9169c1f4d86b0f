// Stand-in for Unity's scene loading: a scene is built by a builder that the start program
// registers under the scene's name; unloading destroys what the scene built.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<string, List<GameObject>> loaded = new Dictionary<string, List<GameObject>>();

        public static void Register(string sceneName, Action build) { builders[sceneName] = build; }

        public static IEnumerable<string> LoadedScenes { get { return loaded.Keys; } }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Debug.Log("Load scene " + sceneName);
            var roots = Engine.Load(() => builders[sceneName]());
            foreach (var root in roots) root.sceneName = sceneName;
            loaded[sceneName] = roots;
        }

        public static void UnloadScene(string sceneName)
        {
            Debug.Log("Unload scene " + sceneName);
            foreach (var root in loaded[sceneName]) Object.Destroy(root);
            loaded.Remove(sceneName);
        }
    }
}
