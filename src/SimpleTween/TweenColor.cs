using UnityEngine;

namespace SimpleTween
{
	/// <summary>
	/// Tweens between two Color values and passes the in-between value to a setter delegate
	/// </summary>
	public class TweenColor : Tween
	{
		protected Setter<Color> setter;
		protected Color startVal;
		protected Color endVal;

		public TweenColor()
		{
		}

		/// <summary>
		/// Initializes a new TweenColor
		/// </summary>
		/// <param name="set">Delegate to send tween values to</param>
		/// <param name="start">Initial Color value</param>
		/// <param name="end">Final Color value</param>
		/// <param name="duration">Duration over which to tween</param>
		public TweenColor(Setter<Color> set, Color start, Color end, float duration)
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
			// Alpha is blended along with RGB, so a fade between different alphas also changes
			// opacity.
			setter(startVal * (1 - blend) + endVal * blend);
		}
	}
}
