// Stand-in of UnityEngine.SceneManagement.SceneManager: LoadScene goes the same way as Application.LoadLevel (applied at the end of the frame).
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
		public static void LoadScene(int sceneBuildIndex) { Application.LoadLevel(sceneBuildIndex); }
	}
}
