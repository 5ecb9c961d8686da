// Stand-in for Unity: GUI elements, the immediate GUI, animation, renderers and audio,
// kept as plain state for the host to show; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class GUIElement : Behaviour
	{
		public Rect pixelInset;

		// transform.position as viewport (0..1) times the Screen size, plus pixelInset.
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = Color.gray;
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class GUISkin : Object
	{
	}

	public static class GUI
	{
		public static GUISkin skin;
		// What OnGUI drew this frame, for the host: labels, and buttons by text.
		public static List<KeyValuePair<Rect, string>> labels = new List<KeyValuePair<Rect, string>>();
		public static List<KeyValuePair<Rect, string>> buttons = new List<KeyValuePair<Rect, string>>();

		// GUI rects count y from the top of the screen.
		static bool MouseIn(Rect rect)
		{
			return rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		public static bool Button(Rect rect, string text)
		{
			buttons.Add(new KeyValuePair<Rect, string>(rect, text));
			// Returns true on the frame the left button goes down inside the rect; Unity's
			// GUI.Button reports the click when the button is released.
			return Input.GetMouseButtonDown(0) && MouseIn(rect);
		}

		public static void Label(Rect rect, string text)
		{
			labels.Add(new KeyValuePair<Rect, string>(rect, text));
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public float time;
		public float length = 1f;

		public override string ToString() { return name + " at " + time.ToString("0.###") + " of " + length; }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;

		// A missing clip is a blank one-second placeholder.
		public AnimationState this[string name]
		{
			// Unity's indexer gives null for a name with no state; here one is made and kept.
			get
			{
				if (!states.TryGetValue(name, out AnimationState state))
				{
					state = new AnimationState { name = name };
					states[name] = state;
				}
				return state;
			}
		}

		public void Play(string name) { playing = this[name].name; }
		public void CrossFade(string name) { Play(name); }
		/// <summary>
		/// fadeLength is ignored and the switch is immediate, where Unity blends over that time.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); }

		internal override void AfterCopy()
		{
			Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
			foreach (AnimationState s in states.Values) copy[s.name] = new AnimationState { name = s.name, speed = s.speed, time = s.time, length = s.length };
			states = copy;
		}
	}

	public class Material
	{
		public Color color = Color.gray;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();

		internal override void AfterCopy()
		{
			material = new Material { color = material.color, mainTextureOffset = material.mainTextureOffset };
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		public AudioClip lastOneShot;

		public void Play() { isPlaying = clip; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip shot) { lastOneShot = shot; }

		public override string ToString() { return name + (isPlaying ? " playing " + clip : " stopped"); }
	}
}
