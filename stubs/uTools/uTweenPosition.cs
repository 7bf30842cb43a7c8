// Stand-in replacement for uTools' uTweenPosition, written from this project's calls: moves the
// object's local position from `from` to `to`.
using UnityEngine;

namespace uTools {

	public class uTweenPosition : uTweener {
		public Vector3 from = Vector3.zero;
		public Vector3 to = Vector3.zero;

		protected override void OnUpdate (float factor) {
			transform.localPosition = from + (to - from) * factor;
		}

		/// <summary>
		/// Plays a position tween on go, adding the component when it has none.
		/// </summary>
		public static uTweenPosition Begin (GameObject go, Vector3 from, Vector3 to, float duration) {
			uTweenPosition tween = go.GetComponent<uTweenPosition> ();
			if (tween == null) {
				tween = go.AddComponent<uTweenPosition> ();
			}
			tween.from = from;
			tween.to = to;
			tween.duration = duration;
			tween.ResetPosition ();
			return tween;
		}
	}
}
