using UnityEngine;

namespace SimpleTween
{
	/// <summary>
	/// Tweens between two int values and passes the in-between value to a setter delegate
	/// </summary>
	public class TweenInt : Tween
	{
		protected Setter<int> setter;
		protected float startVal;
		protected float endVal;

		public TweenInt()
		{
		}

		/// <summary>
		/// Initializes a new TweenInt
		/// </summary>
		/// <param name="set">Delegate to send tween values to</param>
		/// <param name="start">Initial int value</param>
		/// <param name="end">Final int value</param>
		/// <param name="duration">Duration over which to tween</param>
		public TweenInt(Setter<int> set, int start, int end, float duration)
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
			// The cast truncates toward zero. Example: 0→10 at 0.55 gives 5.5, which is set as 5;
			// −5.5 becomes −5.
			setter((int)(startVal * (1 - blend) + endVal * blend));
		}
	}
}
