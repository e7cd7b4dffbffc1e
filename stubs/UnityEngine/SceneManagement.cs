// Stand-in for the Unity engine, written from the scripts' use: the build list the host hands in,
// and scene loads, at once, at the next frame, or asynchronously.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static IList<(string name, Action build)> buildList = new List<(string, Action)>();
        static Scene active;
        static int pending = -1;
        static AsyncOperation pendingAsync;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCountInBuildSettings => buildList.Count;

        public static Scene GetActiveScene() => active;

        internal static void Reset(IList<(string name, Action build)> scenes)
        {
            buildList = scenes;
            sceneLoaded = null;
            pending = -1;
            pendingAsync = null;
        }

        public static int IndexOf(string sceneName)
        {
            for (int i = 0; i < buildList.Count; i++)
            {
                if (buildList[i].name == sceneName)
                    return i;
            }
            return -1;
        }

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            pendingAsync = new AsyncOperation { sceneIndex = sceneBuildIndex };
            return pendingAsync;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => LoadSceneAsync(IndexOf(sceneName));

        // At the start of a frame: a load asked for by LoadScene, or an async load that may
        // activate; one that may not yet holds its progress at 0.9.
        internal static void LoadPending()
        {
            if (pendingAsync != null && pendingAsync.allowSceneActivation)
            {
                AsyncOperation operation = pendingAsync;
                pendingAsync = null;
                Load(operation.sceneIndex);
                operation.progress = 1;
                operation.isDone = true;
            }
            else if (pendingAsync != null)
            {
                pendingAsync.progress = 0.9f;
            }
            if (pending >= 0)
            {
                int index = pending;
                pending = -1;
                Load(index);
            }
        }

        // Destroys every root object not kept by DontDestroyOnLoad, builds the scene, wakes its
        // objects and raises sceneLoaded.
        public static void Load(int index)
        {
            if (index < 0 || index >= buildList.Count)
            {
                EngineLoop.Print("Scene " + index + " is not in the build list");
                return;
            }
            foreach (GameObject go in EngineLoop.objects.ToArray())
            {
                if (go.transform.parent == null && !go.keepOnLoad)
                    EngineLoop.DestroyNow(go);
            }
            active = new Scene { name = buildList[index].name, buildIndex = index };
            EngineLoop.building = true;
            buildList[index].build();
            EngineLoop.building = false;
            EngineLoop.WakeAll();
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            EngineLoop.Print("Scene loaded: " + active.name);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
        public AudioMixerGroup(string name)
        {
            this.name = name;
        }
    }
}
