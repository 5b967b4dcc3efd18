// Stand-in for UnityEngine.SceneManagement: scenes are builders the host registers by name
// (Engine.RegisterScene); loads and unloads run at the start of the next frame, in order.
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone;
        /// <summary>
        /// This is only ever 0 or 1, unlike Unity, which reports fractional progress while a load
        /// runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal class SceneData
    {
        internal readonly string name;
        internal bool loaded;
        internal SceneData(string name) { this.name = name; }
    }

    public struct Scene
    {
        internal readonly SceneData data;
        internal Scene(SceneData data) { this.data = data; }
        public string name { get { return data == null ? null : data.name; } }
        public bool isLoaded { get { return data != null && data.loaded; } }
        public bool IsValid() { return data != null; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { LoadSceneAsync(sceneName, mode); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!Engine.builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            // The load is only queued here, so op.isDone stays false until the queued operations
            // run.
            Engine.sceneOperations.Add(() =>
            {
                if (mode == LoadSceneMode.Single)
                    foreach (SceneData s in Engine.scenes.ToList()) Engine.UnloadScene(s);
                SceneData scene = new SceneData(sceneName);
                Engine.BuildScene(scene);
                if (mode == LoadSceneMode.Single) Engine.activeScene = scene;
                op.isDone = true;
            });
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            Scene scene = GetSceneByName(sceneName);
            if (!scene.IsValid())
            {
                Debug.LogError("Scene to unload is invalid: " + sceneName);
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            Engine.sceneOperations.Add(() =>
            {
                if (scene.data.loaded) Engine.UnloadScene(scene.data);
                op.isDone = true;
            });
            return op;
        }

        public static Scene GetActiveScene() { return new Scene(Engine.activeScene); }
        public static Scene GetSceneByName(string name) { return new Scene(Engine.scenes.FirstOrDefault(s => s.name == name)); }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            Engine.activeScene = scene.data;
            return true;
        }
    }
}
