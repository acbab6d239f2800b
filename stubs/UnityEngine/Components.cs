// Stand-in for the Unity engine: plain renderers, materials, textures, meshes, text, lights,
// animations and sounds. Nothing is drawn or heard; art and sound are named placeholders.
using System;

namespace UnityEngine {
	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class Mesh : Object {
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class AudioClip : Object {
		public float length = 1;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		[NonSerialized]
		bool ownMaterial;

		/// <summary>The object's own copy of its material.</summary>
		public Material material {
			get {
				if (!ownMaterial) {
					ownMaterial = true;
					sharedMaterial = new Material { name = sharedMaterial.name, mainTexture = sharedMaterial.mainTexture };
				}
				return sharedMaterial;
			}
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class SkinnedMeshRenderer : Renderer {
		public Mesh sharedMesh;
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class Light : Behaviour {
	}

	public class Animation : Behaviour {
		public void Play(string animation) {
		}

		public void Stop(string animation) {
		}
	}

	/// <summary>Plays from Play until Stop or until its clip's length has passed.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool mute;
		public bool loop;
		public bool playOnAwake = true;
		[NonSerialized]
		double playedAt = -1;

		public bool isPlaying {
			get { return playedAt >= 0 && clip && (loop || Engine.time - playedAt < clip.length); }
		}

		public void Play() {
			playedAt = Engine.time;
		}

		public void Stop() {
			playedAt = -1;
		}

		internal override void OnAwaken() {
			if (playOnAwake && clip) {
				Play();
			}
		}
	}
}
