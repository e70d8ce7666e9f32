using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Forwards pointer clicks on its object to onPointerClick, which receives the clicked object.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
{
    public Action<GameObject> onPointerClick;

    public static EventTriggerListener GetListener(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        return listener != null ? listener : go.AddComponent<EventTriggerListener>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onPointerClick != null)
        {
            onPointerClick(gameObject);
        }
    }
}
