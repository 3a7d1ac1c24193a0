// Stands in for Unity's scene loading over the stand-in engine's build settings (Engine.scenes).
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Drops every object of the loaded scene but those kept by DontDestroyOnLoad, then makes
        // the named scene's objects.
        public static void LoadScene(string sceneName)
        {
            if (!Engine.scenes.TryGetValue(sceneName, out Action make))
            {
                throw new ArgumentException($"Scene '{sceneName}' is not in the build settings");
            }
            Engine.objects.RemoveAll(o => !o.kept);
            make();
        }
    }
}
