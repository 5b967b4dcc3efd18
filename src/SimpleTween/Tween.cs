using UnityEngine;

namespace SimpleTween
{
	public delegate void Callback();
	public delegate void Setter<T>(T value);
	public delegate T Getter<T>();

	/// <summary>
	/// Base of the tweens: blends from 0 to 1 over its duration, after an optional delay
	/// </summary>
	public abstract class Tween
	{
		protected float duration;
		private float elapsed;
		private float delay;
		private Callback onCompleted;

		public Tween()
		{
		}

		public Tween(float duration)
		{
			this.duration = duration;
		}

		protected abstract void SetValue(float blend);

		public Tween OnCompleted(Callback callback)
		{
			onCompleted = callback;
			return this;
		}

		public Tween Delay(float seconds)
		{
			delay = seconds;
			return this;
		}

		/// <summary>
		/// Advances the tween by deltaTime; true once it has reached its end
		/// </summary>
		public bool Update(float deltaTime)
		{
			if (delay > 0f)
			{
				delay -= deltaTime;
				if (delay > 0f)
					return false;
				deltaTime = -delay;
			}

			elapsed += deltaTime;
			float blend = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
			SetValue(blend);

			if (blend < 1f)
				return false;

			if (onCompleted != null)
				onCompleted();
			return true;
		}
	}
}
