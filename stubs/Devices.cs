// Stand-in for Unity's devices and services (UnityEngine.dll): rendering, text, audio, touch and
// keys, gyroscope, screen, physics raycasts, saved prefs and the application. The devices are text:
// a sound played, a page opened and a level requested are printed; art carries only its name.
// A screen point (x, y) is the world point (x, z) seen from above.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = new Color { r = 1, g = 1, b = 1, a = 1 };
		public Vector2 mainTextureOffset;

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			if (propertyName == "_MainTex") mainTextureOffset = offset;
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public sealed class TextMesh : Component
	{
		public string text;
	}

	public sealed class AudioClip : Object
	{
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying => false; // clips end at once

		public void Play()
		{
			if (AudioListener.volume > 0 && enabled) Console.WriteLine("sound " + clip.name);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public enum TouchPhase
	{
		/// <summary>
		/// Only two phases exist here; Unity's TouchPhase also has Moved, Stationary and Canceled.
		/// </summary>
		Began, Ended
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public sealed class Gyroscope
	{
		public bool enabled;
		public Quaternion attitude = Quaternion.identity;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static string keyDown;
		public static readonly Gyroscope gyro = new Gyroscope();
		public static int touchCount => touches.Length;
		public static bool GetKeyDown(string name) => name == keyDown;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Always true in this stub, while Unity reports whether the device has a gyroscope.
		/// </summary>
		public static bool supportsGyroscope => true;
	}

	public enum ScreenOrientation
	{
		Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public sealed class Collider : Component
	{
	}

	public sealed class Camera : Behaviour
	{
		public static Camera main => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		/// <summary>
		/// The ray always points straight down from the camera's height, unlike Unity, which
		/// projects through the camera's view.
		/// </summary>
		public Ray ScreenPointToRay(Vector2 position) => new Ray(new Vector3(position.x, transform.position.y, position.y), new Vector3(0, -1, 0));
	}

	public static class Physics
	{
		// Hits the highest active object with a Collider whose box holds the ray's point.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			var point = new Vector2(ray.origin.x, ray.origin.z);
			var hit = Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<Collider>() != null && Covers(o.transform, point))
				.OrderByDescending(o => o.transform.position.y).FirstOrDefault();
			hitInfo = new RaycastHit { transform = hit?.transform };
			return hit != null;
		}

		internal static bool Covers(Transform t, Vector2 point) =>
			Math.Abs(point.x - t.position.x) <= t.localScale.x / 2 && Math.Abs(point.y - t.position.z) <= t.localScale.z / 2;
	}

	public sealed class GUITexture : Behaviour
	{
		public bool HitTest(Vector2 screenPosition) => Physics.Covers(transform, screenPosition);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are kept in memory only and are lost at exit, whereas Unity stores them between
		/// runs.
		/// </summary>
		static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();

		public static int GetInt(string key) => prefs.GetValueOrDefault(key);

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}
	}

	public static class Application
	{
		public static int targetFrameRate;

		public static void LoadLevel(string name)
		{
			Console.WriteLine("level " + name);
			Engine.levelToLoad = name;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open " + url);
		}
	}
}
