// Stand-in for Unity's UnityEngine.SceneManagement: scenes are built by the host's registered
// builders (Engine.RegisterScene) and replace the current one at the end of the frame.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }
		public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Engine.RequestLoadAsync(sceneBuildIndex); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return Engine.RequestLoadAsync(sceneBuildIndex); }
	}
}
