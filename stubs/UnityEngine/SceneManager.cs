// Plain stand-in for the Unity engine: scenes, each built by the code that the host registers under its name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static Dictionary<string, Action> builders = new Dictionary<string, Action>();

    public static void LoadScene(string sceneName)
    {
        Engine.Clear();
        builders[sceneName]();
    }
}
