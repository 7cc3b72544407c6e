// Stand-in for Unity's SceneManager: loads are carried out by EngineLoop at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int m_Index;

        public int buildIndex { get { return m_Index; } }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            EngineLoop.RequestLoad(sceneBuildIndex);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return EngineLoop.RequestLoadAsync(sceneBuildIndex);
        }

        public static Scene GetActiveScene()
        {
            Scene s = new Scene();
            s.m_Index = EngineLoop.s_ActiveScene;
            return s;
        }
    }
}
