// Stands in for part of the Unity engine: the Space enum.
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}
}
