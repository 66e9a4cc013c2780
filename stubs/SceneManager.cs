// Stand-in for Unity's UnityEngine.SceneManagement.
namespace UnityEngine.SceneManagement;

public struct Scene { public string name; public int buildIndex; }

public static class SceneManager
{
    internal static string[] buildSettings;
    internal static System.Action<string> buildScene;
    static int active, next = -1;

    public static Scene GetActiveScene() => new() { name = buildSettings[active], buildIndex = active };
    public static void LoadScene(int sceneBuildIndex) => next = sceneBuildIndex;
    public static void LoadScene(string sceneName) => next = System.Array.IndexOf(buildSettings, sceneName);
    /// <summary>
    /// In this stub the call returns nothing, unlike Unity, whose LoadSceneAsync returns an
    /// AsyncOperation.
    /// </summary>
    public static void LoadSceneAsync(string sceneName) => LoadScene(sceneName);

    internal static void Apply()
    {
        if (next < 0) return;
        active = next;
        next = -1;
        GameObject.live.RemoveAll(g => !g.keep);
        buildScene(buildSettings[active]);
    }
}
