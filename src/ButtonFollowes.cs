/*
 * Keeps this object gliding to mDesObj's world position each frame while isMove is set. On request
 * it hides mArrow by scaling it to zero and destroys both objects three seconds later.
 */
using UnityEngine;

public class ButtonFollowes : MonoBehaviour {
    public GameObject mDesObj;
    public GameObject mArrow;
    public float smoothTime;
    private Vector3 velocity;
    public bool isMove;
    public int mArrowType;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (mDesObj == null || !isMove)
            return;
        transform.position = new Vector3(
                Mathf.SmoothDamp(transform.position.x, mDesObj.transform.position.x, ref velocity.x, smoothTime),
                Mathf.SmoothDamp(transform.position.y, mDesObj.transform.position.y, ref velocity.y, smoothTime),
                Mathf.SmoothDamp(transform.position.z, mDesObj.transform.position.z, ref velocity.z, smoothTime)
                );
	}

    public void DestoryObj()
    {
        mArrow.transform.localScale = Vector3.zero;
        mArrow.transform.localScale = Vector3.zero;
        // Invoke finds the method by its name string, so renaming ObjDestory silently stops the
        // delayed destruction.
        Invoke("ObjDestory", 3);
    }

    public void ObjDestory()
    {
        Destroy(gameObject);
        Destroy(mArrow);
    }
}
