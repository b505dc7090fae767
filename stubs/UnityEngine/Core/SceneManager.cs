// Stand-in engine (not Unity): SceneManager, loading the scenes the start registers with StandIn.RegisterScene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string m_Name;

        public string name { get { return m_Name; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { m_Name = Player.s_ActiveScene }; }

        /// Loads at the end of the current frame, as Unity does.
        public static void LoadScene(string sceneName) { Player.RequestLoad(sceneName); }
    }
}
