// Stand-in replacement for uTools' uTweenScale, written from this project's calls: scales the
// object from `from` to `to` (by default it grows from nothing, as a dialog pops open).
using UnityEngine;

namespace uTools {

	public class uTweenScale : uTweener {
		public Vector3 from = Vector3.zero;
		public Vector3 to = Vector3.one;

		protected override void OnUpdate (float factor) {
			transform.localScale = from + (to - from) * factor;
		}
	}
}
