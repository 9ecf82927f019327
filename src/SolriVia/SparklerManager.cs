using System.Collections.Generic;
using UnityEngine;

namespace SolriVia
{
	/// <summary>
	/// The scene's particle effects, played by name at a position.
	/// </summary>
	public class SparklerManager : MonoBehaviour
	{
		private static SparklerManager instance;

		public List<ParticleSystem> effects = new List<ParticleSystem>();

		void Awake()
		{
			instance = this;
		}

		public static void Emit(string name, Vector3 position)
		{
			ParticleSystem effect = instance.effects.Find(e => e.name == name);
			if (effect == null) return;
			effect.transform.position = position;
			effect.Play();
		}
	}
}
