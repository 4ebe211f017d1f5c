using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEditor;

public static class GlobalScript
{
    public static void ExitGame()
    {
        EditorApplication.isPlaying = false;
    }
}
