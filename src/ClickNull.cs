using UnityEngine;
using UnityEngine.EventSystems;

public class ClickNull : MonoBehaviour,IPointerClickHandler {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Swallows clicks so they do not reach objects behind; only logs.
    /// </summary>
    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        UIUtil.Log("------clickNull---");
    }
}
