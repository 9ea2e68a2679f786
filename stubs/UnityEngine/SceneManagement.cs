// Stands in for part of the Unity engine: the UnityEngine.SceneManagement namespace that src's using lines name (src loads scenes through Application).
namespace UnityEngine.SceneManagement
{
	internal static class Placeholder
	{
	}
}
