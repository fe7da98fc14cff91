// Stand-in for the Unity engine's core (UnityEngine.dll): objects, components, behaviours,
// coroutines and the frame loop. Only the members the game's scripts call, plus Engine,
// the handle by which the host loads scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<GameObject, float>> doomed = new List<KeyValuePair<GameObject, float>>();
		internal static int frame;
		internal static string levelToLoad;

		// One frame, in Unity's order: Awake, Start, Update, coroutines, LateUpdate, due Destroys.
		public static void Frame()
		{
			// Behaviours are collected once at the top of the frame, so an object instantiated
			// during a frame gets Awake only on the next Frame call. Unity runs Awake inside
			// Instantiate.
			var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
			foreach (var b in behaviours.Where(b => !b.awoken && b.gameObject.activeInHierarchy))
			{
				b.awoken = true;
				b.Call("Awake");
			}
			foreach (var b in behaviours.Where(b => !b.started && b.Running))
			{
				b.started = true;
				b.Call("Start");
			}
			foreach (var b in behaviours.Where(b => b.started && b.Running)) b.Call("Update");
			foreach (var c in routines.ToArray()) c.Resume();
			foreach (var b in behaviours.Where(b => b.started && b.Running)) b.Call("LateUpdate");
			foreach (var d in doomed.Where(d => d.Value <= Time.time).ToArray())
			{
				doomed.Remove(d);
				Remove(d.Key);
			}
			if (levelToLoad != null) Load(levelToLoad);
			Time.time += Time.deltaTime;
			frame++;
		}

		// Clears the scene and builds the named one, if the host has it.
		public static void Load(string name)
		{
			levelToLoad = null;
			objects.Clear();
			routines.Clear();
			doomed.Clear();
			if (scenes.TryGetValue(name, out var build)) build();
		}

		static void Remove(GameObject o)
		{
			o.active = false; // a destroyed object plays no more
			objects.Remove(o);
			o.transform.SetParent(null);
			foreach (var child in o.transform.children.ToArray()) Remove(child.gameObject);
		}
	}

	public static class Time
	{
		public static float time;
		/// <summary>
		/// Game time advances by this fixed step every frame, one sixtieth of a second unless a
		/// caller changes it. Unity measures the real frame time instead.
		/// </summary>
		public static float deltaTime = 1f / 60f;
	}

	public class Object
	{
		public string name;

		// Clones the object and its hierarchy; references inside the clone point at the clone's own parts.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<Object, Object>();
			// Only a GameObject can be cloned here, so passing a component throws an invalid cast.
			// Unity's Instantiate also accepts components.
			var clone = Copy((GameObject)original, null, copies);
			clone.name = original.name + "(Clone)";
			clone.active = true;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (var part in copies.Values.OfType<Component>())
				for (var type = part.GetType(); type != typeof(Object); type = type.BaseType)
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (field.GetValue(part) is Object value && copies.TryGetValue(value, out var copy))
							field.SetValue(part, copy);
			return clone;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject(source.name) { active = source.active };
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.SetParent(parent);
			foreach (var part in source.components.Skip(1))
			{
				var c = (Component)part.MemberwiseClone();
				if (c is MonoBehaviour b) b.awoken = b.started = false;
				if (c is Renderer r) r.material = (Material)r.material?.MemberwiseClone();
				copy.components.Add(c);
				copies[part] = c;
			}
			foreach (Transform child in source.transform) Copy(child.gameObject, copy.transform, copies);
			return copy;
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			// Only GameObjects can be destroyed here, and a component throws an invalid cast.
			// Unity's Destroy removes just that component.
			Engine.doomed.Add(new KeyValuePair<GameObject, float>((GameObject)obj, Time.time + t));
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public bool active = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Renderer renderer => GetComponent<Renderer>();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public GUITexture guiTexture => gameObject.GetComponent<GUITexture>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal bool Running => awoken && enabled && gameObject.activeInHierarchy;

		// Magic methods are found by name, as Unity does.
		internal void Call(string method)
		{
			// The return value is dropped, so a Start written as an IEnumerator never runs its
			// body here. Unity starts such a Start as a coroutine.
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
				?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine(this, routine);
			Engine.routines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// Runs to its next yield: null waits a frame, WaitForSeconds that much game time, a Coroutine its end.
	public sealed class Coroutine
	{
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		Coroutine awaited;
		float resumeAt;
		int yieldFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal void Step()
		{
			if (!routine.MoveNext())
			{
				done = true;
				Engine.routines.Remove(this);
				return;
			}
			awaited = routine.Current as Coroutine;
			resumeAt = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f);
			yieldFrame = Engine.frame;
		}

		internal void Resume()
		{
			if (!owner.gameObject.activeInHierarchy) Engine.routines.Remove(this);
			else if (awaited != null ? awaited.done : Engine.frame > yieldFrame && Time.time >= resumeAt) Step();
		}
	}
}
