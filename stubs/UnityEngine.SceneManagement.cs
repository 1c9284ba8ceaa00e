// Stands in for Unity's scene loading; the start hands in each scene. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static Dictionary<string, Action> scenes = new();
    public static string next;

    public static void LoadScene(string name) => next = name;
}
