// Stand-in for Unity rendering assets and components: Renderer, MeshRenderer, TrailRenderer, Material, Sprite, Texture, ParticleSystem (they draw nothing); also gives UnityEngine.Rendering a type so that its namespace exists.
using System.Collections.Immutable;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public sealed class Sprite : Object
	{
	}

	public class Material : Object
	{
		// Immutable, so that copies sharing them cannot change this material's values.
		ImmutableDictionary<string, Color> colors = ImmutableDictionary<string, Color>.Empty;
		ImmutableDictionary<string, Vector4> vectors = ImmutableDictionary<string, Vector4>.Empty;

		// The renderer that made this material as its own instance (Renderer.material).
		internal Renderer instanceOf;

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			colors = source.colors;
			vectors = source.vectors;
			mainTextureOffset = source.mainTextureOffset;
		}

		public Vector2 mainTextureOffset { get; set; }

		public bool HasProperty(string name) { return colors.ContainsKey(name) || vectors.ContainsKey(name); }

		public Color GetColor(string name) { Color c; colors.TryGetValue(name, out c); return c; }

		public void SetColor(string name, Color value) { colors = colors.SetItem(name, value); }

		public void SetVector(string name, Vector4 value) { vectors = vectors.SetItem(name, value); }
	}

	public class Renderer : Component
	{
		// Never changed in place (an Instantiate copy may share the array); a material is this renderer's own once its instanceOf is this.
		Material[] shared = { new Material() };

		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set
			{
				Material[] m = shared.Length > 0 ? (Material[])shared.Clone() : new Material[1];
				m[0] = value;
				shared = m;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])shared.Clone(); }
		}

		// As in Unity, reading material(s) gives this renderer its own copies of the shared materials.
		public Material material
		{
			get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				Material[] m = (Material[])shared.Clone();
				for (int i = 0; i < m.Length; i++)
					if (m[i] != null && !ReferenceEquals(m[i].instanceOf, this))
						m[i] = new Material(m[i]) { name = m[i].name + " (Instance)", instanceOf = this };
				shared = m;
				return (Material[])m.Clone();
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
	}

	public sealed class ParticleSystem : Component
	{
		// Playing from creation, as with Unity's default playOnAwake.
		bool playing = true;
		float played;
		float startTime = Time.time;

		// Particles live this many seconds after Play (Unity's default duration).
		public float duration { get; set; } = 5f;

		public bool isPlaying { get { return playing && Elapsed() < duration; } }

		float Elapsed() { return played + Time.time - startTime; }

		public void Play()
		{
			if (!isPlaying)
				played = 0f;
			else
				played = Elapsed();
			playing = true;
			startTime = Time.time;
		}

		public void Simulate(float t, bool withChildren, bool restart)
		{
			if (restart || !playing)
				played = 0f;
			else
				played = Elapsed();
			played += t;
			playing = true;
			startTime = Time.time;
		}

		public bool IsAlive(bool withChildren) { return isPlaying; }
	}
}

namespace UnityEngine.Rendering
{
	// src names nothing here; this internal type only makes the namespace exist.
	static class NamespaceHolder { }
}
