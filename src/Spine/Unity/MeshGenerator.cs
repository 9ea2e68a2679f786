/*
 * Bundles a vertex count, the vertex, UV and color arrays, and the MeshGenerator into one struct
 * that is passed by value to MeshGeneratorDelegate callbacks. Copies of the struct still refer to
 * the same arrays.
 */
using UnityEngine;

namespace Spine.Unity {
	public struct MeshGeneratorBuffers {
		public int vertexCount;
		public Vector3[] vertexBuffer;
		public Vector2[] uvBuffer;
		public Color32[] colorBuffer;
		public MeshGenerator meshGenerator;
	};
	public delegate void MeshGeneratorDelegate (MeshGeneratorBuffers buffers);
}
