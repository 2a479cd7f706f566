// Stand-in for the Unity engine's scene loading: a load takes effect at the end of the frame, when
// the old scene is cleared and the host builds the new one (see Engine.Frame).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}
