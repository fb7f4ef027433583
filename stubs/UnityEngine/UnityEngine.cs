// Stands in for the Unity engine (4.x API), which can't be had here: only the members that the game's
// scripts and the start program call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum KeyCode { Escape }
	/// <summary>
	/// Does nothing here; Unity adds the named component when the script is added.
	/// </summary>
	public class RequireComponent : Attribute { public RequireComponent(Type type) {} }

	public class Object {
		public string name;
		bool destroyed;
		public static implicit operator bool(Object o) => o != null && !o.destroyed;
		/// <summary>
		/// Takes only GameObjects here, so a component throws, and it acts at once; Unity also
		/// destroys components and waits until the end of the frame.
		/// </summary>
		public static void Destroy(Object o) { GameObject.all.Remove((GameObject)o); o.destroyed = true; }
	}

	public class GameObject : Object {
		public static List<GameObject> all = new List<GameObject>();
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); all.Add(this); }
		/// <summary>
		/// Adding a component runs no Awake here, unlike Unity, which calls Awake at once on an
		/// active object; the start program sends Awake itself.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() { T c = new T { name = name, gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public void SetActive(bool value) => activeSelf = value;
		public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeSelf && g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.activeSelf && g.tag == tag);
		public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options);
		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool received = false;
			foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) {
				MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if(m == null) continue;
				received = true;
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			if(!received && options == SendMessageOptions.RequireReceiver) Debug.Log("SendMessage " + method + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}
	public class MonoBehaviour : Component {}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.LookRotation(Vector3.forward);
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public void Translate(Vector3 v) => position += rotation * v;
		public void LookAt(Transform target) => forward = target.position - position;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
		public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public Vector3 normalized => N.Vector3.Normalize(this);
		public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
		public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
		public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;
		public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);
		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta) {
			N.Vector3 from = current.normalized, to = target.normalized;
			if(MathF.Acos(Math.Clamp(N.Vector3.Dot(from, to), -1, 1)) > maxRadiansDelta) to = N.Vector3.Transform(from, N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(N.Vector3.Cross(from, to)), maxRadiansDelta));
			float length = ((N.Vector3)current).Length();
			return to * (length + Math.Clamp(((N.Vector3)target).Length() - length, -maxMagnitudeDelta, maxMagnitudeDelta));
		}
	}

	public struct Quaternion {
		N.Quaternion q;
		public static Quaternion LookRotation(Vector3 forward) {
			N.Vector3 z = N.Vector3.Normalize(forward), x = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, z)), y = N.Vector3.Cross(z, x);
			return new Quaternion { q = N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)) };
		}
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion { q = N.Quaternion.Slerp(a.q, b.q, t) };
		public static Vector3 operator *(Quaternion rotation, Vector3 v) => N.Vector3.Transform(v, rotation.q);
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 60 frames per second here; Unity measures the real frame time.
		/// </summary>
		public static float deltaTime => timeScale / 60;
	}
	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}
	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}
	public static class PlayerPrefs {
		/// <summary>
		/// Kept in memory only, so values last only as long as the process, unlike Unity, which
		/// saves them to disk.
		/// </summary>
		static Dictionary<string, int> prefs = new Dictionary<string, int>();
		public static int GetInt(string key) => prefs.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}
	public static class Application {
		// The build's scenes; the start program loads the one requested.
		public static string[] levels;
		public static string loadedLevelName, requested;
		public static bool quit;
		public static int loadedLevel => Array.IndexOf(levels, loadedLevelName);
		public static void LoadLevel(string name) => requested = name;
		public static void LoadLevel(int index) => requested = levels[index];
		public static void Quit() { quit = true; Debug.Log("Application quits"); }
		/// <summary>
		/// Only logs here; Unity opens the link in a browser.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("Opens " + url);
	}
	public static class Input {
		public static List<KeyCode> keys = new List<KeyCode>();
		public static bool GetKey(KeyCode key) => keys.Contains(key);
	}

	public class Terrain : Component {
		public static Terrain activeTerrain;
		public float height;
		public Terrain() => activeTerrain = this;
		/// <summary>
		/// Gives the same height at every position here; Unity samples the terrain's heightmap.
		/// </summary>
		public float SampleHeight(Vector3 position) => height;
	}
	public class Camera : Component { public float fieldOfView = 60; }
	public class AudioClip : Object {}
	public class AudioSource : Component {
		public AudioClip clip;
		bool playing;
		public void Play() { playing = true; Debug.Log(name + " plays " + clip.name); }
		public void Stop() { if(playing) Debug.Log(name + " stops " + clip.name); playing = false; }
		public void PlayOneShot(AudioClip shot) => Debug.Log(name + " plays " + shot.name);
	}
	public class Animation : Component {
		public string playing;
		public void Play(string animation) => playing = animation;
	}

	public class SphereCollider : Component { public float radius = 1; }
	public struct RaycastHit { public SphereCollider collider; }
	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) {
			hit = default;
			float nearest = float.MaxValue;
			foreach(GameObject g in GameObject.all) {
				SphereCollider c = g.GetComponent<SphereCollider>();
				if(!c || !g.activeSelf) continue;
				N.Vector3 toCentre = c.transform.position - origin;
				float along = N.Vector3.Dot(toCentre, direction.normalized);
				if(along > 0 && along < nearest && toCentre.LengthSquared() - along * along <= c.radius * c.radius) {
					nearest = along;
					hit.collider = c;
				}
			}
			return hit.collider;
		}
	}
}

namespace UnityEngine.UI {
	public class Toggle : Component {
		public Action onValueChanged;
		bool on;
		public bool isOn { get => on; set { if(on != value) { on = value; onValueChanged?.Invoke(); } } }
	}
	public class Button : Component { public bool interactable = true; }
	public class Text : Component {}
}

namespace UnityEngine.EventSystems {
	public class BaseEventData {}
}
