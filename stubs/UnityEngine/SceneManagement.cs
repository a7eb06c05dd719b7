// Stand-in for Unity's SceneManager: a load takes effect at the end of the frame, when the host
// builds the named scene's objects (Host.SceneLoader).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}

namespace UnityEngine.PostProcessing
{
    // Stand-in for the post-processing stack's camera component: only its enabled switch.
    public class PostProcessingBehaviour : Behaviour { }
}
