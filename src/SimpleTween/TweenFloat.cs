using UnityEngine;

namespace SimpleTween
{
	/// <summary>
	/// Tweens between two float values and passes the in-between value to a setter delegate
	/// </summary>
	public class TweenFloat : Tween
	{

		protected Setter<float> setter;
		protected float startVal;
		protected float endVal;

		public TweenFloat()
		{
		}

		/// <summary>
		/// Initializes a new TweenFloat
		/// </summary>
		/// <param name="set">Delegate to send tween values to</param>
		/// <param name="start">Initial float value</param>
		/// <param name="end">Final float value</param>
		/// <param name="duration">Duration over which to tween</param>
		public TweenFloat(Setter<float> set, float start, float end, float duration)
			: base(duration)
		{
			setter = set;
			startVal = start;
			endVal = end;

            // The setter gets the start value right away, so the target shows it before the first
            // update.
            setter(start);
		}

		/// <summary>
		/// Generate and set the nex value
		/// </summary>
		/// <param name="blend">Blend factor</param>
		protected override void SetValue(float blend)
		{
			// Linear blend: 0 gives start and 1 gives end. Example: 2→10 at 0.25 gives 4.
			setter(startVal * (1 - blend) + endVal * blend);
		}
	}
}
