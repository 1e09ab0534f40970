// The Unity engine's stand-in, continued: scenes and text.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Dictionary<string, Action> builders = new();
        public static string loaded;

        public static void LoadScene(string sceneName)
        {
            Engine.objects.Clear();
            Engine.invokes.Clear();
            // Builds at once; Unity's LoadScene finishes the next frame.
            builders[loaded = sceneName]();
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component { public string text; }
}
