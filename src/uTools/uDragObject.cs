/*
 * Lets a UI element be dragged by tweening its local position along the pointer movement.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace uTools
{
    [AddComponentMenu("uTools/Internal/Drag Object(uTools)")]
    public class uDragObject : MonoBehaviour, IDragHandler
    {
        public RectTransform target;
        RectTransform cacheTarget {
            get {
                if (target == null) {
                    // Falls back to this object's own RectTransform when no target is assigned.
                    target = GetComponent<RectTransform>();
                }
                return target;
            }
        }
        void Start () {
        }

        // Update is called once per frame
        void Update () {
        }

        public void OnDrag (PointerEventData eventData) {
            Vector3 begin = cacheTarget.localPosition;
            // The delta's z is zero. For example, localPosition (10,5,0) with delta (3,-2) gives
            // end (13,3,0), reached over 0.02 seconds.
            Vector3 end = begin + new Vector3 (eventData.delta.x, eventData.delta.y);
            uTweenPosition.Begin (cacheTarget.gameObject, begin, end, 0.02f);
        }

    }
}
