// Stands in for part of the Unity engine: Application (platform, URLs, scene loading by name) and RuntimePlatform.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		WindowsEditor = 7,
		Android = 11
	}

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.Android;

		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

		public static AsyncOperation LoadLevelAsync(string name) => PlayerLoop.LoadSceneAsync(name);
	}
}
