// Stand-in for Unity's UnityEngine.SceneManagement: LoadScene takes effect at the end of the
// frame (Engine.cs builds the scene the host registered under that name).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
