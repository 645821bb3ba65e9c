// A plain stand-in for the Unity engine, not the engine: only what WarPlane's scripts call.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.load = sceneBuildIndex;
    }
}
