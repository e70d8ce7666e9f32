/*
 * Lets a guide object be lifted out of its place and later put back. Awake records its parent,
 * world position and scale, and GoNext restores them in that order and reparents mNextObj under
 * mGuideBack.
 */
using UnityEngine;

public class NewPlayerGuide : MonoBehaviour
{
    public static NewPlayerGuide mInstance = null;

    public Transform mParent;
    public Transform mGuideBack;

    public Transform mNextObj;

    public Vector3 mStartpos;
    public Vector3 mStarScale;

    void Awake()
    {
        mInstance = this;
        mParent = transform.parent;
        mStartpos = transform.position;
        mStarScale = transform.localScale;
    }

    public void GoNext()
    {
        transform.parent = mParent;
        transform.position = mStartpos;
        transform.localScale = mStarScale;
        mNextObj.transform.parent = mGuideBack;
    }
}
