using UnityEngine;

namespace SimpleTween
{
	/// <summary>
	/// Tweens between two Vector2 values and passes the in-between value to a setter delegate
	/// </summary>
	public class TweenVector2 : Tween
	{

		protected Setter<Vector2> setter;
		protected Vector2 startVal;
		protected Vector2 endVal;

		public TweenVector2()
		{
		}

		/// <summary>
		/// Initializes a new TweenVector2
		/// </summary>
		/// <param name="set">Delegate to send tween values to</param>
		/// <param name="start">Initial Vector2 value</param>
		/// <param name="end">Final Vector2 value</param>
		/// <param name="duration">Duration over which to tween</param>
		public TweenVector2(Setter<Vector2> set, Vector2 start, Vector2 end, float duration)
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
			// Each component is blended on its own. Example: (0,0)→(4,8) at 0.5 gives (2,4).
			setter(startVal * (1 - blend) + endVal * blend);
		}
	}
}
