// Stand-in for the Unity engine: camera, animation, sound, light, text, rendering and GUI assets, as plain values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1 }

	public class Camera : Component
	{
		public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
		Matrix4x4? projection;

		/// <summary>The object tagged "MainCamera".</summary>
		public static Camera main
		{
			get { var o = Engine.objects.Find(g => g.tag == "MainCamera"); return o == null ? null : o.GetComponent<Camera>(); }
		}

		/// <summary>A 60 degree perspective for the screen's shape, near 0.3, far 1000, until one is set.</summary>
		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (projection != null) return projection.Value;
				float f = 1 / (float)Math.Tan(Math.PI / 6), n = 0.3f, r = 1000;
				var p = new Matrix4x4();
				p.m[0, 0] = f * Screen.height / Screen.width;
				p.m[1, 1] = f;
				p.m[2, 2] = (r + n) / (n - r);
				p.m[2, 3] = 2 * r * n / (n - r);
				p.m[3, 2] = -1;
				return p;
			}
			set { projection = value; }
		}

		/// <summary>World to camera space, which looks down -z.</summary>
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				var place = transform.localRotation.Matrix();
				place.M14 = transform.position.x;
				place.M24 = transform.position.y;
				place.M34 = transform.position.z;
				var r = new Matrix4x4();
				System.Numerics.Matrix4x4.Invert(place, out r.m);
				r.m = System.Numerics.Matrix4x4.CreateScale(1, 1, -1) * r.m;
				return r;
			}
		}
	}

	public class AnimationState
	{
		public float speed { get; set; } = 1;
	}

	/// <summary>Keeps the clip last played or faded to, and a state per clip name.</summary>
	public class Animation : Component
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				// Makes a state for any name, where Unity gives null for a clip the object lacks.
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		/// <summary>
		/// Always succeeds, even for a clip never added, unlike Unity, which returns false when
		/// there is no such clip.
		/// </summary>
		public bool Play(string name) { playing = name; return true; }
		public void CrossFade(string name, float fadeLength) { playing = name; }
		public bool IsPlaying(string name) { return playing == name; }

		internal override Component CloneTo(GameObject copy)
		{
			var c = (Animation)base.CloneTo(copy);
			c.states = new Dictionary<string, AnimationState>();
			return c;
		}
	}

	public class AudioSource : Component { public float volume { get; set; } = 1; }
	public class Light : Component { public float intensity { get; set; } = 1; }
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
		public Color color { get; set; }
	}

	public class Material : Object { public Color color { get; set; } }

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class GUIStyle { }
}
