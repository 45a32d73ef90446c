/*
 * Keeps a ScrollRect's content inside a circle while it is dragged; the radius is 1.55 times the
 * content width.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollCircle : ScrollRect
{

    float _mRadius;//可滚动范围半径
    float moveDictance = 1.55f;
    protected override void Start()
    {
        base.Start();
        _mRadius = content.sizeDelta.x * moveDictance;
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        var contentPosition = content.anchoredPosition;
        if (contentPosition.magnitude > _mRadius)
        {
            // Example: a width of 100 gives radius 155, so dragging to (200, 0) pulls the content
            // back to (155, 0).
            contentPosition = contentPosition.normalized * _mRadius;
            SetContentAnchoredPosition(contentPosition);
        }
    }
}
