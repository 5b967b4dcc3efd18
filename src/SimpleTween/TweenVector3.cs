using UnityEngine;

namespace SimpleTween
{
	/// <summary>
	/// Tweens between two Vector3 values and passes the in-between value to a setter delegate
	/// </summary>
	public class TweenVector3 : Tween
	{

		protected Setter<Vector3> setter;
		protected Vector3 startVal;
		protected Vector3 endVal;

		public TweenVector3()
		{
		}

		/// <summary>
		/// Initializes a new TweenVector3
		/// </summary>
		/// <param name="set">Delegate to send tween values to</param>
		/// <param name="start">Initial Vector3 value</param>
		/// <param name="end">Final Vector3 value</param>
		/// <param name="duration">Duration over which to tween</param>
		public TweenVector3(Setter<Vector3> set, Vector3 start, Vector3 end, float duration)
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
            // Each component is blended on its own. Example: (0,0,0)→(2,4,6) at 0.5 gives (1,2,3).
            setter(startVal * (1 - blend) +  endVal * blend);
		}
	}
}
