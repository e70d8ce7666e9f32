/*
 * Clears FirstGoToMap.canMoveView on a primary mouse press or first-touch start and sets it again
 * on release; it must be polled every frame, since these inputs only report in the frame they
 * happen.
 */
using UnityEngine;

public class CantMoveView : MonoBehaviour {

	public static void CheckUIButton()
    {
        if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
        {
            FirstGoToMap.canMoveView = false;
        }
        if (Input.GetMouseButtonUp(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended))
        {
            FirstGoToMap.canMoveView = true;
        }
    }
}
