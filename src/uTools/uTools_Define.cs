/*
 * Declares shared settings for the uTools components: easing curves, loop modes, play directions
 * and the pointer events a trigger can name.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace uTools {

	public enum EaseType {
		none,
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
		easeInCubic,
		easeOutCubic,
		easeInOutCubic,
		easeInQuart,
		easeOutQuart,
		easeInOutQuart,
		easeInQuint,
		easeOutQuint,
		easeInOutQuint,
		easeInSine,
		easeOutSine,
		easeInOutSine,
		easeInExpo,
		easeOutExpo,
		easeInOutExpo,
		easeInCirc,
		easeOutCirc,
		easeInOutCirc,
		linear,
		spring,
		easeInBounce,
		easeOutBounce,
		easeInOutBounce,
		easeInBack,
		easeOutBack,
		easeInOutBack,
		easeInElastic,
		easeOutElastic,
		easeInOutElastic,
		punch,
	}

	public enum LoopStyle {
		Once,
		Loop,
		PingPong,
	}

	public enum PlayDirection {
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Each member names one of the five handler methods declared in uIPointHandler.
	/// </summary>
	public enum Trigger {
		OnPointerEnter,
		OnPointerDown,
		OnPointerClick,
		OnPointerUp,
		OnPointerExit,
	}

	/// <summary>
	/// Bundles the five EventSystems pointer handler interfaces; because the redeclared members
	/// keep the same signatures, one public method of each name implements both the new member and
	/// the inherited one.
	/// </summary>
	public interface uIPointHandler : IPointerEnterHandler, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler, IPointerExitHandler {
		new void OnPointerEnter(PointerEventData eventData);
		new void OnPointerDown(PointerEventData eventData);
		new void OnPointerClick(PointerEventData eventData);
		new void OnPointerUp(PointerEventData eventData);
		new void OnPointerExit(PointerEventData eventData);
	}
}
