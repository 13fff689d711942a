// Stand-in for Unity's scene manager (not Unity itself): a load happens at the end of Engine.Frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
    public static string activeScene, loading;
    public static void LoadScene(string sceneName) => loading = sceneName;
}
