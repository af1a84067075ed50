// Stand-in for Unity's renderers, materials, sprites, text meshes and particle systems (Unity's
// renderer can't be had here): they keep the state that the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object { }

	public class Sprite : Object { }

	public class Shader : Object {
		/// <summary>
		/// Any name gives a new shader in this stub; Unity's Shader.Find gives null for a shader it
		/// can't find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object {
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material() { }
		public Material(Material source) {
			name = source.name;
			properties = new Dictionary<string, object>(source.properties);
		}

		/// <summary>
		/// In this stub only properties set on this material count; Unity's HasProperty asks the
		/// material's shader.
		/// </summary>
		public bool HasProperty(string property) { return properties.ContainsKey(property); }
		T Get<T>(string property) { return properties.TryGetValue(property, out object v) && v is T t ? t : default(T); }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return Get<Texture>("_MainTex"); } set { properties["_MainTex"] = value; } }
		public Color GetColor(string property) { return Get<Color>(property); }
		public void SetColor(string property, Color value) { properties[property] = value; }
		public void SetFloat(string property, float value) { properties[property] = value; }
		public void SetVector(string property, Vector4 value) { properties[property] = value; }
		public Vector2 GetTextureOffset(string property) { return Get<Vector2>(property + "_Offset"); }
		public void SetTextureOffset(string property, Vector2 offset) { properties[property + "_Offset"] = offset; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		Material[] shared;
		Material own;

		public Material material {
			get { return own ?? (own = new Material(sharedMaterial)); }
			set { own = value; }
		}
		public Material[] materials {
			get { return shared ?? (shared = new[] { material }); }
			set { shared = value; }
		}
		// A unit quad or mesh under the transform.
		public Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class TextMesh : Component {
		public string text = "";
		public Color color = Color.white;
		public float characterSize = 1f;
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public Color startColor = Color.white;
		public float startLifetime = 1f;
		public bool enableEmission = true;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Does nothing in this stub; Unity's Clear removes all live particles.
		/// </summary>
		public void Clear() { }
	}
}
