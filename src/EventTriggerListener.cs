using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Lets code listen to taps on any object; the listener is added to the object on first request.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
{
    public Action<GameObject> onPointerClick;

    public static EventTriggerListener GetListener(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onPointerClick != null)
        {
            onPointerClick(gameObject);
        }
    }
}
