using UnityEngine;
using System.Collections.Generic;

namespace SimpleTween
{
	/// <summary>
	/// Runs tweens every frame on unscaled time, so they also run while the game is paused
	/// </summary>
	public class SimpleTweener : MonoBehaviour
	{
		private static SimpleTweener runner;
		private readonly List<Tween> tweens = new List<Tween>();

		/// <summary>
		/// Tweens a float from the getter's current value to end
		/// </summary>
		public static Tween AddTween(Getter<float> getter, Setter<float> setter, float end, float duration)
		{
			if (runner == null)
			{
				runner = new GameObject("SimpleTweener").AddComponent<SimpleTweener>();
				DontDestroyOnLoad(runner.gameObject);
			}

			Tween tween = new TweenFloat(setter, getter(), end, duration);
			runner.tweens.Add(tween);
			return tween;
		}

		void Update()
		{
			foreach (Tween tween in tweens.ToArray())
			{
				if (tween.Update(Time.unscaledDeltaTime))
					tweens.Remove(tween);
			}
		}
	}
}
