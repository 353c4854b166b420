// Stand-in for the Unity engine, not Unity: objects, components, transforms, and the frame loop that a host runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static GameObject Instantiate(GameObject original) => Engine.Copy(original);

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = Engine.Copy(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Removes the object and its children from the scene at once, whereas Unity's Destroy
		/// waits until after the current Update loop.
		/// </summary>
		public static void Destroy(GameObject obj) => obj.Remove();
		public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
	}

	public class GameObject : Object
	{
		public string tag;
		public readonly Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool kept, dead;
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.scene.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public AudioSource audio => GetComponent<AudioSource>();
		public Light light => GetComponent<Light>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
		public GUIText guiText => GetComponent<GUIText>();
		public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

		public void SendMessage(string methodName, object value = null)
		{
			if (components.OfType<MonoBehaviour>().ToList().Count(b => Engine.Call(b, methodName, value)) == 0)
				Debug.Log("SendMessage " + methodName + " has no receiver");
		}

		internal Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		internal void Remove()
		{
			dead = true;
			Engine.scene.Remove(this);
			transform.parent = null;
			foreach (var child in transform.children.ToList())
				child.gameObject.Remove();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Component GetComponent(string type) => gameObject.components.FirstOrDefault(c => c.GetType().Name == type);
		public AudioSource audio => gameObject.audio;
		public GUIText guiText => gameObject.guiText;
		public Animation animation => gameObject.GetComponent<Animation>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
		public void StartCoroutine(string methodName) => Engine.Call(this, methodName);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Repeat(methodName, time, repeatRate));

		IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Engine.Call(this, methodName);
				yield return new WaitForSeconds(repeatRate);
			}
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		Quaternion local = Quaternion.identity;
		public Vector3 localPosition;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Quaternion localRotation { get => local; set => local = value.normalized; }
		public Vector3 localEulerAngles => local.eulerAngles;

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? local : parent.rotation * local;
			set => localRotation = parent == null ? value : parent.rotation.inverse * value;
		}

		public void Translate(Vector3 translation) => position = position + rotation * translation;
		public void Rotate(Vector3 eulers) => localRotation = local * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		public void Rotate(Vector3 axis, float angle) => localRotation = local * Quaternion.AngleAxis(angle, axis);
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	// The host's side: the scene, one frame of the loop, and a reset for the tests.
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();
		static List<(MonoBehaviour owner, IEnumerator routine, float until, int frame)> waiting = new();
		static int frame;
		internal static bool loaded;

		public static void Frame(float dt)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			var fresh = Behaviours().Where(b => !b.started).ToList();
			fresh.ForEach(b => b.started = true);
			// Awake runs in the first frame that finds the script, just before its Start; Unity
			// calls Awake as soon as an active object is loaded or instantiated.
			fresh.ForEach(b => Call(b, "Awake"));
			if (loaded)
				fresh.ForEach(b => Call(b, "OnLevelWasLoaded", Application.loadedLevel));
			loaded = false;
			fresh.ForEach(b => Call(b, "Start"));
			foreach (var b in Behaviours().Where(b => b.started && b.enabled).ToList())
				if (!b.gameObject.dead)
					Call(b, "Update");
			foreach (var w in waiting.ToList())
				if (w.owner.gameObject.dead)
					waiting.Remove(w);
				else if (w.frame < frame && Time.time >= w.until)
				{
					waiting.Remove(w);
					Step(w.owner, w.routine);
				}
		}

		public static void Reset()
		{
			scene.Clear();
			waiting.Clear();
			frame = 0;
			loaded = false;
			Time.time = Time.deltaTime = Time.timeSinceLevelLoad = 0;
			Time.timeScale = 1;
			Input.acceleration = Vector3.zero;
			Input.horizontal = 0;
			Input.touches = new Touch[0];
			PlayerPrefs.values.Clear();
			Application.loadedLevel = 0;
			RenderSettings.fogDensity = 0;
		}

		static IEnumerable<MonoBehaviour> Behaviours() => scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>());

		// Calls a method by name, of any access, as Unity does; an IEnumerator it returns runs as a coroutine.
		internal static bool Call(MonoBehaviour owner, string methodName, object value = null)
		{
			var method = owner.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			try
			{
				if (method.Invoke(owner, method.GetParameters().Length > 0 ? new[] { value } : null) is IEnumerator routine)
					Step(owner, routine);
			}
			catch (Exception e)
			{
				Log(e);
			}
			return true;
		}

		// Runs a coroutine up to its next yield; it goes on in a later frame, once its wait is over.
		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (routine.MoveNext())
					waiting.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
			}
			catch (Exception e)
			{
				Log(e);
			}
		}

		static void Log(Exception e)
		{
			e = e.GetBaseException();
			Debug.Log(e.GetType().Name + ": " + e.Message);
		}

		// Instantiate: copies the tree with its components' public fields; references inside it point at the copies.
		internal static GameObject Copy(GameObject original)
		{
			var copies = new Dictionary<object, object>();
			var copy = Clone(original, null, copies);
			copy.name = original.name + "(Clone)";
			// The copy is always made active, so cloning an inactive prefab gives an active
			// object; in Unity the copy of an inactive object stays inactive.
			copy.activeSelf = true;
			foreach (var pair in copies)
				if (pair.Key is Component)
					foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
						field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), copies));
			return copy;
		}

		static GameObject Clone(GameObject original, Transform parent, Dictionary<object, object> copies)
		{
			var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (var component in original.components)
				copies[component] = copy.Add((Component)Activator.CreateInstance(component.GetType()));
			foreach (var child in original.transform.children)
				Clone(child.gameObject, copy.transform, copies);
			return copy;
		}

		static object Remap(object value, Dictionary<object, object> copies)
		{
			if (value is Object[] array)
			{
				var copy = (Object[])array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy[i] = (Object)Remap(array[i], copies);
				return copy;
			}
			return value != null && copies.TryGetValue(value, out var mapped) ? mapped : value;
		}
	}

	public static class Time
	{
		public static float deltaTime, time, timeSinceLevelLoad, timeScale = 1;
	}

	public struct Touch
	{
		public Vector2 position;
	}

	// Input is state that the host sets; touches drive the mouse, as on a phone.
	public static class Input
	{
		public static Vector3 acceleration;
		public static float horizontal;
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		/// <summary>
		/// The axis gives the value just as set, with no smoothing, whereas Unity's keyboard axis
		/// eases toward the pressed value.
		/// </summary>
		public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;
		public static bool GetMouseButton(int button) => button == 0 && touchCount > 0;
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) => values.TryGetValue(key, out var value) ? value : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		/// <summary>
		/// Save only logs the stored values and writes nothing to disk, whereas Unity's
		/// PlayerPrefs.Save stores them.
		/// </summary>
		public static void Save() => Debug.Log("PlayerPrefs saved: " + string.Join(" ", values.Select(p => p.Key + "=" + p.Value)));
	}

	public static class Application
	{
		public static int loadedLevel;

		public static void LoadLevel(int index)
		{
			Debug.Log("LoadLevel " + index);
			foreach (var g in Engine.scene.Where(g => g.transform.parent == null && !g.kept).ToList())
				g.Remove();
			loadedLevel = index;
			Engine.loaded = true;
			Time.timeSinceLevelLoad = 0;
		}
	}

	public static class RenderSettings
	{
		public static float fogDensity;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}
}
