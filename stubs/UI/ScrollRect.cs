// Stand-in for UnityEngine.UI.ScrollRect: a drag moves the content by the pointer's delta; at the drag's end it springs back to the centre.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour, IDragHandler, IEndDragHandler
    {
        public RectTransform content;

        protected virtual void Start()
        {
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            SetContentAnchoredPosition(content.anchoredPosition + eventData.delta);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            SetContentAnchoredPosition(Vector2.zero);
        }

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            content.anchoredPosition = position;
        }
    }
}
