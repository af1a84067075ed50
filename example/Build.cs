// The example's few helpers for the stand-in scenes and prefabs (Scenes.cs, Prefabs.cs): an object
// with a name, parent, place, scale, tag and layer; a component with its fields set; and blank art
// (silent clips, empty materials, named sprites, particle systems, text meshes).
using System;
using UnityEngine;

static class Build {
	// Under a parent, the place and scale are local and the object takes the parent's layer.
	public static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, float sx = 1, float sy = 1, string tag = "Untagged", int layer = -1) {
		GameObject go = new GameObject(name) { tag = tag };
		go.layer = layer >= 0 ? layer : parent != null ? parent.layer : 0;
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localScale = new Vector3(sx, sy, 1);
		return go;
	}

	public static T Add<T>(GameObject go, Action<T> set = null) where T : Component {
		T c = go.AddComponent<T>();
		set?.Invoke(c);
		return c;
	}

	// Silent clips: songs last about a minute, effects and voices under a second.
	public static AudioClip Clip(string name, float seconds = 0.5f) {
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}
	public static AudioClip[] Clips(string name, int count, float seconds = 0.5f) {
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = Clip(name + i, seconds);
		return clips;
	}

	public static Material Mat(string name) { return new Material { name = name }; }
	public static Sprite Pic(string name) { return new Sprite { name = name }; }

	public static ParticleSystem Par(string name, GameObject parent, float x = 0, float y = 0, float z = 0) {
		return Add<ParticleSystem>(Go(name, parent, x, y, z));
	}
	public static SpriteRenderer Spr(string name, GameObject parent, float x = 0, float y = 0, float z = 0, float sx = 1, float sy = 1, string sprite = null) {
		return Add<SpriteRenderer>(Go(name, parent, x, y, z, sx, sy), r => r.sprite = sprite == null ? null : Pic(sprite));
	}
	public static TextMesh Text(string name, GameObject parent, float x, float y, float z, string text = "") {
		return Add<TextMesh>(Go(name, parent, x, y, z), t => t.text = text);
	}
}
