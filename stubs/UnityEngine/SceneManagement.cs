// Stands in for part of the Unity engine: UnityEngine.SceneManagement (loading by name, as Application.LoadLevel does).
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => PlayerLoop.LoadSceneLater(sceneName);

		public static AsyncOperation LoadSceneAsync(string sceneName) => PlayerLoop.LoadSceneAsync(sceneName);
	}
}
