// Stand-in replacement for uTools' uTweenAlpha, written from this project's calls: fades the
// object's CanvasGroup (added when missing) from `from` to `to` (by default it fades out, as the
// damage numbers do).
using UnityEngine;

namespace uTools {

	public class uTweenAlpha : uTweener {
		public float from = 1f;
		public float to = 0f;

		protected override void OnUpdate (float factor) {
			CanvasGroup group = GetComponent<CanvasGroup> ();
			if (group == null) {
				group = gameObject.AddComponent<CanvasGroup> ();
			}
			group.alpha = from + (to - from) * factor;
		}
	}
}
