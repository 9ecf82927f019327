/*
 * Keeps the last GlobalSounds to wake in a static field, so any code can play one of its clips by
 * name through its AudioSource.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolriVia
{
	/// <summary>
	/// The scene's sounds, played once by name.
	/// </summary>
	public class GlobalSounds : MonoBehaviour
	{
		private static GlobalSounds instance;

		public AudioSource source;
		public List<AudioClip> clips = new List<AudioClip>();

		void Awake()
		{
			instance = this;
		}

		public static void PlayGlobal(string name)
		{
			AudioClip clip = instance.clips.Find(c => c.name == name);
			if (clip != null) instance.source.PlayOneShot(clip);
		}
	}
}
