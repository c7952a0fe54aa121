// Stand-in for the Unity engine: objects, components, behaviours and transforms.
// The scenes are flat, so GetComponentInChildren looks at the object itself only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		/// <summary>Clones the original's whole GameObject and returns the clone's part of the original's type.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			// The clone keeps the source's name, unlike Unity, which adds "(Clone)".
			var copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			foreach (var part in source.components)
			{
				var c = part.CloneTo(copy);
				// Awake runs as each part is added, before later parts exist and before the
				// position and rotation are set, unlike Unity, which sends it once the whole clone
				// is placed.
				copy.Add(c);
			}
			copy.transform.position = position;
			copy.transform.localRotation = rotation;
			Engine.objects.Add(copy);
			if (original is GameObject) return copy;
			return copy.components[source.components.IndexOf((Component)original)];
		}

		/// <summary>Removes the object, or the component, at the end of the frame.</summary>
		public static void Destroy(Object obj) { Engine.doomed.Add(obj); }

		/// <summary>The live scene objects of that type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var o in Engine.objects)
				if (type.IsInstanceOfType(o)) found.Add(o);
				else found.AddRange(o.components.FindAll(type.IsInstanceOfType));
			return found.ToArray();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		public string tag { get; set; }

		public GameObject(string name) : this(name, true) { Add(new Transform()); }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			tag = "Untagged";
			if (inScene) Engine.objects.Add(this);
		}

		internal void Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			var b = c as MonoBehaviour;
			if (b != null) { b.started = false; Engine.Send(b, "Awake", null); }
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public T AddComponent<T>() where T : Component
		{
			var c = (T)Activator.CreateInstance(typeof(T));
			Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)components.Find(c => c is T); }
		public T GetComponentInChildren<T>() where T : Component { return GetComponent<T>(); }

		public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.FindAll(o => o.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		/// <summary>
		/// A shallow copy, so fields that point at the source's own parts still point at them,
		/// unlike Unity, which points them at the clone's parts.
		/// </summary>
		internal virtual Component CloneTo(GameObject copy) { return (Component)MemberwiseClone(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Call { target = this, method = methodName, due = Engine.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(c => c.target == this && c.method == methodName); }
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Quaternion localRotation { get; set; }

		public Vector3 forward
		{
			get { var m = localRotation.Matrix(); return new Vector3(m[0, 2], m[1, 2], m[2, 2]); }
			set
			{
				var f = value.normalized;
				const float deg = (float)(180 / Math.PI);
				localRotation = Quaternion.Euler((float)-Math.Asin(f.y) * deg, (float)Math.Atan2(f.x, f.z) * deg, 0);
			}
		}
	}
}
