// Stand-in for the Unity engine: only what the game's scripts call, and the player loop (Engine) that a host
// drives. What Unity would show or play is one line through Debug.Log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
	public string name;
	internal bool destroyed;

	public static implicit operator bool(Object o) => o != null && !o.destroyed;

	// Copies a GameObject with its components; the copy is active.
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
	{
		// Only a GameObject can be copied here; Unity also copies components and assets, and gives
		// the copy the original's active state.
		var source = (GameObject)original;
		var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
		foreach (var c in source.components.Skip(1))
		{
			var k = (Component)c.MemberwiseClone();
			k.gameObject = copy;
			k.started = false;
			copy.components.Add(k);
		}
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		Debug.Log(copy.name + " spawned at " + position);
		return copy;
	}

	public static void Destroy(Object obj)
	{
		var go = (GameObject)obj;
		// Removal is immediate here, while Unity destroys later in the frame; Unity also accepts a
		// component, which this cast rejects.
		go.destroyed = true;
		go.components.ForEach(c => c.destroyed = true);
		Engine.objects.Remove(go);
		Debug.Log(go.name + " destroyed");
	}
}

public class GameObject : Object
{
	public string tag = "Untagged";
	public bool activeSelf = true;
	public Transform transform;
	internal List<Component> components = new List<Component>();

	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.objects.Add(this);
	}

	public void SetActive(bool value)
	{
		activeSelf = value;
		Debug.Log(name + " active " + value);
	}

	public T AddComponent<T>() where T : Component, new()
	{
		var c = new T { gameObject = this };
		components.Add(c);
		return c;
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

	public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

	public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);

	public void SendMessage(string methodName, object value) { components.ToList().ForEach(c => Engine.Call(c, methodName, value)); }
}

public class Component : Object
{
	public GameObject gameObject;
	internal bool started;
	public Transform transform => gameObject.transform;
	public AudioSource audio => GetComponent<AudioSource>();
	public Animation animation => GetComponent<Animation>();
	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
	public void InvokeRepeating(string methodName, float time, float repeatRate)
	{
		Engine.invokes.Add(new Engine.Repeat { behaviour = this, method = methodName, due = Time.time + time, rate = repeatRate });
	}
}

// A turn of y degrees about the up axis: all the turning the scripts do.
public struct Quaternion { public float y; }

public class Transform : Component
{
	public Vector3 position;
	public Quaternion rotation;

	public Vector3 forward
	{
		get { double a = rotation.y * Math.PI / 180; return new Vector3((float)Math.Sin(a), 0, (float)Math.Cos(a)); }
	}

	/// <summary>
	/// Turns about the up axis only; Unity also tilts toward a point above or below.
	/// </summary>
	public void LookAt(Vector3 point) { rotation.y = (float)(Math.Atan2(point.x - position.x, point.z - position.z) * 180 / Math.PI); }

	/// <summary>
	/// x and z are ignored, unlike Unity, which turns about all three axes.
	/// </summary>
	public void Rotate(float x, float y, float z) { rotation.y += y; }
}

public struct Vector2
{
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public override string ToString() => $"({x:F1}, {y:F1})";
}

public struct Vector3
{
	public float x, y, z;
	public static readonly Vector3 zero = new Vector3();
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
	/// <summary>
	/// A zero vector gives NaN here; Unity returns zero.
	/// </summary>
	public Vector3 normalized => this * (1 / magnitude);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

public static class Mathf
{
	public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
}

public static class Time
{
	/// <summary>
	/// deltaTime stays 0.02 whatever timeScale is, unlike Unity, which scales it.
	/// </summary>
	public static float time, deltaTime = 0.02f, timeScale = 1;
}

public static class Debug
{
	public static void Log(object message) { Console.WriteLine(message); }
}

public enum KeyCode { None, Escape }

// Set by the host for one frame.
public static class Input
{
	public static Vector3 mousePosition;
	public static bool mouseDown;
	public static KeyCode key;
	public static bool GetMouseButtonDown(int button) => mouseDown && button == 0;
	public static bool GetKeyDown(KeyCode k) => k == key;
}

public struct Ray { public Vector3 origin; }
public struct RaycastHit { public Collider collider; }

// A box of this size around its object's position.
public class Collider : Component { public Vector3 size; }

public class Camera : Component
{
	/// <summary>
	/// Here the first active object with a camera is main; Unity takes the first enabled camera
	/// tagged MainCamera.
	/// </summary>
	public static Camera main => Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

	// The ray runs straight along z from the screen point.
	public Ray ScreenPointToRay(Vector3 point) => new Ray { origin = point };
}

public static class Physics
{
	public static bool Raycast(Ray ray, out RaycastHit hit)
	{
		// Hits the first active collider in scene order, not the nearest as Unity does.
		hit.collider = Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Collider>()).FirstOrDefault(c => c != null
			&& Math.Abs(ray.origin.x - c.transform.position.x) <= c.size.x / 2 && Math.Abs(ray.origin.y - c.transform.position.y) <= c.size.y / 2);
		return hit.collider != null;
	}
}

public struct Rect
{
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public static class GUI
{
	public static bool Button(Rect r, string text)
	{
		var p = Input.mousePosition;
		return Input.mouseDown && p.x >= r.x && p.x < r.x + r.width && p.y >= r.y && p.y < r.y + r.height;
	}
}

public enum RuntimePlatform { WindowsEditor, Android }

public static class Application
{
	public static RuntimePlatform platform;
	public static int loadedLevel;
	// The level that the host builds at the end of this frame.
	public static int? levelToLoad;
	public static void LoadLevel(int index) { Debug.Log("LoadLevel " + index); levelToLoad = index; }
	public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	public static void Quit() => Debug.Log("Quit");
}

public static class PlayerPrefs
{
	/// <summary>
	/// Values live in memory only, and Save does nothing; Unity keeps them between runs.
	/// </summary>
	static Dictionary<string, int> ints = new Dictionary<string, int>();
	public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
	public static void SetInt(string key, int value) { ints[key] = value; }
	public static void Save() { }
	public static void DeleteAll() { ints.Clear(); }
}

public class AudioClip : Object { }

public class AudioSource : Component
{
	public void PlayOneShot(AudioClip clip) => Debug.Log("sound " + clip.name);
}

public class Animator : Component
{
	public void Play(string state) => Debug.Log(gameObject.name + " plays " + state);
	/// <summary>
	/// Ignored here; Unity sets the animator parameter.
	/// </summary>
	public void SetBool(string name, bool value) { }
}

public class Animation : Component
{
	public void Play(string state) => Debug.Log(gameObject.name + " plays " + state);
}

public class CharacterController : Component
{
	// Moves by the motion, never below a flat ground at y = 0.
	public void Move(Vector3 motion)
	{
		var p = transform.position + motion;
		p.y = Math.Max(p.y, 0);
		transform.position = p;
	}
}

public class NavMeshAgent : Component { public float speed; }

public class Sprite : Object { }

public class SpriteRenderer : Component
{
	Sprite shown;
	public Sprite sprite { get { return shown; } set { shown = value; Debug.Log(gameObject.name + " shows " + value.name); } }
}

public class Shader : Object { }
public class RenderTexture : Object { }

public class Material : Object
{
	public Shader shader;
	public readonly Dictionary<string, object> values = new Dictionary<string, object>();
	public Material(Shader shader) { this.shader = shader; }
}

public static class Graphics
{
	public static void Blit(RenderTexture source, RenderTexture destination, Material material)
	{
		Debug.Log($"blit {source.name} to {destination.name} through {material.shader.name}" + string.Concat(material.values.Select(v => $" {v.Key}={v.Value}")));
	}
}

public class ExecuteInEditMode : Attribute { }

public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

// The player loop that Unity runs over the current scene's objects; the host calls Frame.
public static class Engine
{
	public class Repeat { public MonoBehaviour behaviour; public string method; public float due, rate; }

	public static readonly List<GameObject> objects = new List<GameObject>();
	public static readonly List<Repeat> invokes = new List<Repeat>();

	public static void Clear()
	{
		objects.Clear();
		invokes.Clear();
	}

	public static void Frame()
	{
		var all = objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();
		foreach (var c in all.Where(c => !c.started).ToList())
		{
			c.started = true;
			Call(c, "Start");
		}
		foreach (var message in new[] { "FixedUpdate", "Update", "LateUpdate", "OnGUI" })
			all.ForEach(c => Call(c, message));
		var camera = Camera.main;
		var source = new RenderTexture { name = "source" };
		var destination = new RenderTexture { name = "destination" };
		camera?.gameObject.components.ToList().ForEach(c => Call(c, "OnRenderImage", source, destination));
		foreach (var r in invokes.Where(r => r.due <= Time.time).ToList())
		{
			r.due += r.rate;
			Call(r.behaviour, r.method);
		}
		Time.time += Time.deltaTime;
		Input.mouseDown = false;
		Input.key = KeyCode.None;
	}

	// Calls a message method that the component's own class declares, if it has one.
	public static void Call(Component c, string method, params object[] args)
	{
		if (c && c.gameObject.activeSelf)
			c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
	}
}
