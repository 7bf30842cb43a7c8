// Stand-in replacement for the uTools tween base (shared by uTweenPosition, uTweenScale and
// uTweenAlpha), written from this project's calls: plays once over duration with Time.deltaTime,
// eased by EaseType (src/uTools/uTools_Define.cs).
using System;
using UnityEngine;

namespace uTools {

	public abstract class uTweener : MonoBehaviour {
		public EaseType easeType;
		public float duration = 1f;

		float m_time;

		/// <summary>
		/// Restarts the tween from its start value.
		/// </summary>
		public void ResetPosition () {
			m_time = 0f;
			enabled = true;
			OnUpdate (Ease (easeType, 0f));
		}

		void Update () {
			m_time += Time.deltaTime;
			float factor = duration > 0f ? Math.Clamp (m_time / duration, 0f, 1f) : 1f;
			OnUpdate (Ease (easeType, factor));
			if (factor >= 1f) {
				enabled = false;
			}
		}

		/// <summary>
		/// Sets the value at the eased factor: 0 is from, 1 is to.
		/// </summary>
		protected abstract void OnUpdate (float factor);

		/// <summary>
		/// Maps 0..1 time to the curve. The in/out/in-out families share one "in" curve: out is it
		/// mirrored, in-out is in for the first half and out for the second.
		/// </summary>
		static float Ease (EaseType type, float t) {
			int e = (int)type;
			if (e >= (int)EaseType.easeInQuad && e <= (int)EaseType.easeInOutCirc) {
				return Shape ((e - 1) / 3, (e - 1) % 3, t);
			}
			if (e >= (int)EaseType.easeInBounce && e <= (int)EaseType.easeInOutElastic) {
				return Shape (7 + (e - (int)EaseType.easeInBounce) / 3, (e - (int)EaseType.easeInBounce) % 3, t);
			}
			switch (type) {
			case EaseType.spring:
				return (MathF.Sin (t * MathF.PI * (0.2f + 2.5f * t * t * t)) * MathF.Pow (1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
			case EaseType.punch:
				// A decaying shake that ends back at from.
				return t >= 1f ? 0f : MathF.Sin (t * MathF.PI * 6f) * (1f - t);
			}
			return t;
		}

		static float Shape (int family, int mode, float t) {
			switch (mode) {
			case 0: return In (family, t);
			case 1: return 1f - In (family, 1f - t);
			default: return t < 0.5f ? In (family, t * 2f) / 2f : 1f - In (family, (1f - t) * 2f) / 2f;
			}
		}

		// quad, cubic, quart, quint, sine, expo, circ, bounce, back, elastic
		static float In (int family, float t) {
			switch (family) {
			case 4: return 1f - MathF.Cos (t * MathF.PI / 2f);
			case 5: return t <= 0f ? 0f : MathF.Pow (2f, 10f * (t - 1f));
			case 6: return 1f - MathF.Sqrt (1f - t * t);
			case 7: return 1f - BounceOut (1f - t);
			case 8: return t * t * (2.70158f * t - 1.70158f);
			case 9: return t <= 0f || t >= 1f ? t : -MathF.Pow (2f, 10f * (t - 1f)) * MathF.Sin ((t - 1.075f) * 2f * MathF.PI / 0.3f);
			default: return MathF.Pow (t, family + 2);
			}
		}

		static float BounceOut (float t) {
			if (t < 1f / 2.75f) return 7.5625f * t * t;
			if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}
	}
}
