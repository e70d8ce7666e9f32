using UnityEngine;
using UnityEngine.EventSystems;

public class ClickDestroy : MonoBehaviour,IPointerClickHandler {

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Any click on this object destroys it, so it works as a tap to dismiss layer.
    /// </summary>
    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        Destroy(gameObject);
    }
}
