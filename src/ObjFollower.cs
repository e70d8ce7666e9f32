/*
 * Moves this UI object one damped step toward the screen position of obj, then reveals its image,
 * arrow and button. The target is projected with UICamera or, when is3D is set, with mCamera. The
 * result is mapped back through UICamera at this object's own depth.
 */
using UnityEngine;

public class ObjFollower : MonoBehaviour
{
    public GameObject obj;

    public Camera mCamera;
    public Camera UICamera;

    public float smoothTime;
    private Vector3 velocity;

    public bool is3D;

    public GameObject mImage;
    public GameObject mArrow;
    public GameObject mButton;

    private bool isMove;
    void Start () {

	}

    void Update()
    {
        // Set after the first pass, so the step and the reveal happen in one frame only.
        if (isMove)
            return;

        Vector3 buff;
        if (!is3D)
        {
            buff = UICamera.WorldToScreenPoint(obj.transform.position);
        }
        else
        {
            buff = mCamera.WorldToScreenPoint(obj.transform.position);
        }
        Vector3 tra = UICamera.WorldToScreenPoint(transform.position);

        transform.position = UICamera.ScreenToWorldPoint(
            new Vector3(Mathf.SmoothDamp(tra.x, buff.x, ref velocity.x, smoothTime),
                                             Mathf.SmoothDamp(tra.y, buff.y, ref velocity.y, smoothTime), tra.z));
        mImage.SetActive(true);
        mArrow.SetActive(true);
        mButton.SetActive(true);
        isMove = true;
    }
}
