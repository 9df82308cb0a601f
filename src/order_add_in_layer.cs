/*
 * Tapping this object moves the given panel to first sibling, so it draws beneath its siblings.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class order_add_in_layer : MonoBehaviour, IPointerDownHandler {
	public RectTransform panelRectTransform;
	// Use this for initialization
	void Start () {
	}

	public void OnPointerDown (PointerEventData data) {
		panelRectTransform.SetAsFirstSibling();
	}
}
