using UnityEngine;
using UnityEngine.EventSystems;

// The shrinker's aim: dragged by the player within ParentRT; on release it shrinks what lies under it.
public class Target : MonoBehaviour, IDragHandler, IEndDragHandler
{
	public RectTransform ParentRT;

	public void OnDrag(PointerEventData eventData)
	{
		Vector3 p = transform.position + (Vector3)eventData.delta;
		Vector3 c = ParentRT.position;
		Rect r = ParentRT.rect;
		p.x = Mathf.Clamp(p.x, c.x + r.x, c.x + r.x + r.width);
		p.y = Mathf.Clamp(p.y, c.y + r.y, c.y + r.y + r.height);
		transform.position = p;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		gameUI.Instance.Shrink(transform.position);
		Destroy(gameObject);
	}
}
