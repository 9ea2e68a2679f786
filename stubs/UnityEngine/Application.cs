// Stands in for part of the Unity engine: Application (platform, URLs, scene loading by name, quit) and RuntimePlatform.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16
	}

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.Android;

		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

		public static void LoadLevel(string name) => PlayerLoop.LoadSceneLater(name);

		public static AsyncOperation LoadLevelAsync(string name) => PlayerLoop.LoadSceneAsync(name);

		public static void Quit() => PlayerLoop.Quit();
	}
}
