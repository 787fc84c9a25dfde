// Stand-in for Unity's built-in components and assets (GUITexture, GUIText, Texture, Renderer,
// Rigidbody, Collider, Light, AudioSource, AudioClip, AudioListener): plain state, no rendering,
// physics or sound; a played sound prints its clip's name.
using System;

namespace UnityEngine
{
	// Blank placeholder art
	public class Texture : Object
	{
		public int width, height;
	}

	public class AudioClip : Object { }

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		// The transform's x and y are fractions of the screen; the inset is in pixels
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class Collider : Component { }

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		public void Play() { isPlaying = true; Sound(clip); }
		public void Stop() { isPlaying = false; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Sound(clip); }
		// Nothing is heard while the volume is 0
		static void Sound(AudioClip clip) { if (AudioListener.volume > 0 && clip != null) Console.WriteLine("sound " + clip.name); }
	}
}

namespace UnityEngine.UI
{
	// LoadGame and LoadingScene import this namespace and use none of its types
	static class Namespace { }
}
