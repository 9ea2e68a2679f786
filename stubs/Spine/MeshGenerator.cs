// Stand-in for Spine.Unity's MeshGenerator (named by src/Spine/Unity/MeshGenerator.cs only).
namespace Spine.Unity
{
	public class MeshGenerator
	{
	}
}
