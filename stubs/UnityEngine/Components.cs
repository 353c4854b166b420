// Stand-in for the Unity engine's built-in components, not Unity: they hold the state that the host reads; nothing renders or plays.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public void PlayOneShot(AudioClip clip) => Debug.Log("PlayOneShot " + clip.name);
	}

	public class Light : Behaviour { }

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		public Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		public string playing;
		public AnimationState this[string name] => clips[name];
		public void CrossFade(string animation, float fadeLength = 0.3f) => playing = animation;
	}

	// No physics: the controller moves by the motion but never below the height of its first move.
	public class CharacterController : Component
	{
		float? ground;

		public void Move(Vector3 motion)
		{
			ground ??= transform.position.y;
			var p = transform.position + motion;
			if (p.y < ground)
				p.y = ground.Value;
			transform.position = p;
		}
	}
}
