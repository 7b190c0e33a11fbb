// Stand-in for the Unity engine: SceneManager over the scenes the host registers, and the empty namespaces the scripts name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(int index, string name) { buildIndex = index; this.name = name; }
        public int buildIndex { get; }
        public string name { get; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Host.active;
        public static void LoadScene(int sceneBuildIndex) => Host.RequestLoad(sceneBuildIndex, sceneBuildIndex.ToString());
        public static void LoadScene(string sceneName) => Host.RequestLoad(Host.SceneIndex(sceneName), sceneName);
    }
}

namespace UnityEngine.Analytics { internal static class AnalyticsNamespace { } }
namespace UnityEngine.SocialPlatforms { internal static class SocialPlatformsNamespace { } }
