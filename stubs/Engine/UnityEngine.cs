// Stand-in for the game engine (the UnityEngine namespace): only the members the scripts call, plus
// the engine's own part that the example and tests need (Engine: objects, frames, Invoke timers,
// coroutines, contacts). No renderer and no physics simulation: components hold their values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public struct Touch { public Vector2 position; }

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit { public Transform transform; }

	public class Collision { public GameObject gameObject; }

	public class Texture
	{
		public readonly byte[] bytes;
		public Texture(byte[] bytes) { this.bytes = bytes; }
	}

	public class Material { public Texture mainTexture; }

	public enum KeyCode { None, Escape }

	public enum RuntimePlatform { Android }

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Abs(float f) => Math.Abs(f);
		public static float Round(float f) => (float)Math.Round(f);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	public static class Screen { public static int height = 1080; }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}

	/// <summary>
	/// Set by the host for one frame; the button down and up states and keyUp end with the frame.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseHeld, mouseUp;
		public static KeyCode keyUp;
		public static bool GetKeyUp(KeyCode key) => key == keyUp;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static int GetInt(string key, int def = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : def;
		public static float GetFloat(string key, float def = 0) => prefs.TryGetValue(key, out var v) && v is float f ? f : def;
		public static string GetString(string key, string def = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : def;
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void DeleteKey(string key) => prefs.Remove(key);
		public static void DeleteAll() => prefs.Clear();
	}

	public class Object
	{
		public virtual string name { get; set; }
		public static void Destroy(Object obj) => Engine.Destroy(obj);
		/// <summary>
		/// No scene is ever unloaded here, so every object already lives on.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public void SetActive(bool value) => activeSelf = value;

		public void SetActiveRecursively(bool value)
		{
			activeSelf = value;
			foreach (GameObject child in Engine.objects.Where(o => o.transform.parent == transform).ToList())
				child.SetActiveRecursively(value);
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		/// <summary>
		/// Calls the method of that name, private ones too, on every component that has one.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component component in components.ToList())
				received |= Engine.Call(component, methodName, value);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Animation animation => gameObject.animation;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Camera camera => GetComponent<Camera>();
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position, localEulerAngles;
		public Transform parent;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Debug.Log(message);
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));

		/// <summary>
		/// Runs to the first yield now, then one step a frame. A yielded WWW is waited for when
		/// the script reads it.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) Engine.routines.Add((this, routine));
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		/// <summary>
		/// One screen pixel is one world unit; the ray looks along z from the camera's depth.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
	}

	public class AudioListener : Behaviour { }

	public class Animation : Behaviour
	{
		public string clip;
		public bool isPlaying;
		public void Play(string animation = null) { clip = animation ?? clip; isPlaying = true; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component { public string text = ""; }

	public class Rigidbody : Component { public Vector3 centerOfMass; }

	public class Collider : Component { public bool enabled = true; }

	public class BoxCollider : Collider { public Vector3 center, size = new Vector3(1, 1, 1); }

	public class WheelCollider : Collider { public float radius = 0.5f, rpm, steerAngle, motorTorque, brakeTorque; }

	public static class Physics
	{
		/// <summary>
		/// The nearest enabled BoxCollider of an active object that the ray meets within distance.
		/// Boxes are axis-aligned at their object's position.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = default;
			foreach (BoxCollider box in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).Where(b => b.enabled))
			{
				Vector3 min = box.transform.position + box.center - box.size * 0.5f, max = min + box.size;
				float near = 0, far = distance;
				if (Slab(ray.origin.x, ray.direction.x, min.x, max.x, ref near, ref far) && Slab(ray.origin.y, ray.direction.y, min.y, max.y, ref near, ref far)
					&& Slab(ray.origin.z, ray.direction.z, min.z, max.z, ref near, ref far))
				{
					hit = new RaycastHit { transform = box.transform };
					distance = near;
				}
			}
			return hit.transform != null;
		}

		static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
		{
			if (direction == 0) return origin >= min && origin <= max;
			float a = (min - origin) / direction, b = (max - origin) / direction;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
			return near <= far;
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
	}

	/// <summary>
	/// A real HTTP request over HttpClient, which honours http_proxy: GET, or a url-encoded POST
	/// for a form, printed as it is sent. error is null on success. Reading a result waits for the
	/// download.
	/// </summary>
	public class WWW
	{
		readonly Task<(byte[] bytes, string error)> request;

		public WWW(string url, WWWForm form = null)
		{
			Console.WriteLine(form == null ? "WWW: GET " + url : "WWW: POST " + url + " " + string.Join("&", form.fields.Select(f => f.Key + "=" + f.Value)));
			request = Send(url, form);
		}

		static async Task<(byte[], string)> Send(string url, WWWForm form)
		{
			try
			{
				using HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
				HttpResponseMessage answer = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				byte[] bytes = await answer.Content.ReadAsByteArrayAsync();
				return (bytes, answer.IsSuccessStatusCode ? null : (int)answer.StatusCode + " " + answer.ReasonPhrase);
			}
			catch (Exception e) { return (new byte[0], e.Message); }
		}

		public string error => request.Result.error;
		public string text => Encoding.UTF8.GetString(request.Result.bytes);
		public Texture texture => new Texture(request.Result.bytes);
	}

	/// <summary>
	/// The Android bridge: prints the static call it was asked for.
	/// </summary>
	public class AndroidJavaClass
	{
		readonly string className;
		public AndroidJavaClass(string className) { this.className = className; }
		public void CallStatic(string methodName, params object[] args) => Console.WriteLine($"AndroidJavaClass {className}.{methodName}({string.Join(", ", args)})");
	}

	/// <summary>
	/// The engine's own part, driven by the host: the scene's objects, the frame step, engine time
	/// and the physics contacts the host plays.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
		public static float time, deltaTime;

		/// <summary>
		/// A new scene: no objects, timers or coroutines, time 0, no input. PlayerPrefs stay.
		/// </summary>
		public static void Reset()
		{
			objects.Clear();
			invokes.Clear();
			routines.Clear();
			time = 0;
			Input.mouseHeld = false;
			EndInput();
		}

		/// <summary>
		/// One frame: OnEnable and Start once, then Update, on every enabled behaviour of an active
		/// object; then the Invokes that are due, then one step of each coroutine started before
		/// this frame.
		/// </summary>
		public static void Frame(float seconds = 0.02f)
		{
			var running = routines.ToList();
			deltaTime = seconds;
			time += seconds;
			foreach (MonoBehaviour b in Live().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "OnEnable");
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in Live()) Call(b, "Update");
			foreach (var due in invokes.Where(i => i.due <= time).ToList())
			{
				invokes.Remove(due);
				if (objects.Contains(due.owner.gameObject)) Call(due.owner, due.method);
			}
			foreach (var r in running)
				if (!objects.Contains(r.owner.gameObject) || !r.routine.MoveNext()) routines.Remove(r);
			EndInput();
		}

		/// <summary>
		/// Frames until that many engine seconds have passed.
		/// </summary>
		public static void Run(float seconds)
		{
			for (float end = time + seconds; time < end;) Frame();
		}

		public static void TriggerEnter(GameObject target, GameObject other)
		{
			if (target.GetComponent<Collider>() != null) target.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
		}

		public static void CollisionEnter(GameObject target, GameObject other) => target.SendMessage("OnCollisionEnter", new Collision { gameObject = other });

		internal static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject) objects.Remove(gameObject);
			else if (obj is Component component) component.gameObject.components.Remove(component);
		}

		internal static bool Call(object target, string methodName, object value = null)
		{
			MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
			method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
			return method != null;
		}

		static List<MonoBehaviour> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

		static void EndInput()
		{
			Input.mouseDown = Input.mouseUp = false;
			Input.keyUp = KeyCode.None;
		}
	}
}
