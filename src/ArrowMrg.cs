/*
 * Places a talk bubble and its arrow around a target, then keeps the whole group gliding toward
 * that target. SetFrameSizeAndPos starts a coroutine that writes the text and waits one frame. The
 * coroutine then sizes the text and its frame, turns the arrow and offsets the frame for the
 * chosen type. Only at its end does it store the type and target size and set isMove, which lets
 * Update begin its per-frame SmoothDamp follow. The velocity field carries SmoothDamp's speed from
 * one frame to the next.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ArrowMrg : MonoBehaviour {
    public GameObject mTalkFrame;
    public GameObject mTalkStr;
    public GameObject mArrow;
    public GameObject mTargetObj;
    public float mDesWidth;
    public float mDesHeight;
    public bool isMove;
    public int mArrowType;
    public float smoothTime;
    /// <summary>
    /// Every case in Update shares this field, and SmoothDamp reads and rewrites each axis here, so
    /// a change of type keeps the current speed.
    /// </summary>
    private Vector3 velocity;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Nothing moves until a target is set and ArrPos has turned isMove on.
        if (mTargetObj == null || !isMove)
            return;

        // Types 1 to 4 aim at a local-space point offset from the target by half its stored size
        // plus 50. Type 5 tracks the world position with no offset.
        switch (mArrowType)
        {
            // Below the target: with mDesHeight 100 and a target at y 0, the goal y is 0 - 50 - 50
            // = -100. Case 2 mirrors this above the target.
            case 1:
                transform.localPosition = new Vector3(
                Mathf.SmoothDamp(transform.localPosition.x, mTargetObj.transform.localPosition.x, ref velocity.x, smoothTime),
                Mathf.SmoothDamp(transform.localPosition.y, mTargetObj.transform.localPosition.y - mDesHeight / 2 - 50, ref velocity.y, smoothTime), 
                Mathf.SmoothDamp(transform.localPosition.z, mTargetObj.transform.localPosition.z, ref velocity.z, smoothTime)
                );
                break;
            case 2:
                transform.localPosition = new Vector3(
                Mathf.SmoothDamp(transform.localPosition.x, mTargetObj.transform.localPosition.x, ref velocity.x, smoothTime),
                Mathf.SmoothDamp(transform.localPosition.y, mTargetObj.transform.localPosition.y + mDesHeight / 2 + 50, ref velocity.y, smoothTime),
                Mathf.SmoothDamp(transform.localPosition.z, mTargetObj.transform.localPosition.z, ref velocity.z, smoothTime)
                );
                break;
            // To the right by half the stored width plus 50; case 4 mirrors this to the left.
            case 3:
                transform.localPosition = new Vector3(
                Mathf.SmoothDamp(transform.localPosition.x, mTargetObj.transform.localPosition.x + mDesWidth / 2 + 50, ref velocity.x, smoothTime),
                Mathf.SmoothDamp(transform.localPosition.y, mTargetObj.transform.localPosition.y, ref velocity.y, smoothTime),
                Mathf.SmoothDamp(transform.localPosition.z, mTargetObj.transform.localPosition.z, ref velocity.z, smoothTime)
                );
                break;
            case 4:
                transform.localPosition = new Vector3(
                Mathf.SmoothDamp(transform.localPosition.x, mTargetObj.transform.localPosition.x - mDesWidth / 2 - 50, ref velocity.x, smoothTime),
                Mathf.SmoothDamp(transform.localPosition.y, mTargetObj.transform.localPosition.y, ref velocity.y, smoothTime),
                Mathf.SmoothDamp(transform.localPosition.z, mTargetObj.transform.localPosition.z, ref velocity.z, smoothTime)
                );
                break;
            case 5:
                transform.position = new Vector3(
                Mathf.SmoothDamp(transform.position.x, mTargetObj.transform.position.x, ref velocity.x, smoothTime),
                Mathf.SmoothDamp(transform.position.y, mTargetObj.transform.position.y, ref velocity.y, smoothTime),
                Mathf.SmoothDamp(transform.position.z, mTargetObj.transform.position.z, ref velocity.z, smoothTime)
                );
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// w and h are the target size that Update uses for its offsets. They are stored only after the
    /// coroutine's one-frame wait.
    /// </summary>
    public void SetFrameSizeAndPos(int arrowType, string talkstr, float w, float h)
    {
        StartCoroutine(ArrPos(arrowType, talkstr, w, h));
    }


    IEnumerator ArrPos(int arrowType, string talkstr, float w, float h)
    {
        mTalkStr.GetComponent<Text>().text = talkstr;
        // Sizes are set and read one frame after the string is assigned.
        yield return null;
        // For any other language, the text rect is left as it is and only the frame is fitted
        // around it, 40 wider and 30 taller.
        if (StrMgr.language == StrMgrLanguage.StrMgr_Chn)
        {
            // In Chinese the box is sized by character count: one font-size square per character,
            // eight per row. With fontSize 20 and 20 characters, the width is 160 and there are
            // 20/8+1 = 3 rows, so the height is 60.
            if (talkstr.Length <= 8)
            {
                mTalkStr.GetComponent<Text>().rectTransform.sizeDelta = new Vector2(mTalkStr.GetComponent<Text>().fontSize * talkstr.Length, mTalkStr.GetComponent<Text>().fontSize);
            }
            else
            {
                mTalkStr.GetComponent<Text>().rectTransform.sizeDelta = new Vector2(mTalkStr.GetComponent<Text>().fontSize * 8, mTalkStr.GetComponent<Text>().fontSize * (talkstr.Length/8 + 1));
            }

            ////////////////////////////////////talkframe
            ((RectTransform)mTalkFrame.transform).sizeDelta = new Vector2(mTalkStr.GetComponent<Text>().rectTransform.rect.width + 40, mTalkStr.GetComponent<Text>().rectTransform.rect.height + 30);
        }
        else
        {
            ////////////////////////////////////talkframe
            ((RectTransform)mTalkFrame.transform).sizeDelta = new Vector2(mTalkStr.GetComponent<Text>().rectTransform.rect.width + 40, mTalkStr.GetComponent<Text>().rectTransform.rect.height + 30);
        }
        // The arrow sits at the group's origin. The frame is pushed away from it by 100 plus half
        // its own size, in the direction the type selects.
        mArrow.transform.localPosition = Vector3.zero;
        switch (arrowType)
        {
            case 1:
                // Type 1 points the arrow at 270 degrees and hangs the frame below. Type 5 repeats
                // this layout but follows in world space.
                mArrow.transform.localRotation = Quaternion.Euler(new Vector3(0,0,270));
                mTalkFrame.transform.localPosition = new Vector3(0,-100- ((RectTransform)mTalkFrame.transform).rect.height / 2,0);
                break;
            case 2:
                mArrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                mTalkFrame.transform.localPosition = new Vector3(0, 100 + ((RectTransform)mTalkFrame.transform).rect.height / 2, 0);
                break;
            case 3:
                mArrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                mTalkFrame.transform.localPosition = new Vector3(100 + ((RectTransform)mTalkFrame.transform).rect.width / 2, 0, 0);
                break;
            case 4:
                mArrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                mTalkFrame.transform.localPosition = new Vector3(-100 - ((RectTransform)mTalkFrame.transform).rect.width / 2, 0, 0);
                break;
            case 5:
                mArrow.transform.localRotation = Quaternion.Euler(new Vector3(0,0,270));
                mTalkFrame.transform.localPosition = new Vector3(0, -100 - ((RectTransform)mTalkFrame.transform).rect.height / 2, 0);
                break;
            default:
                break;
        }
        // These are stored only after the frame is laid out; on a first call Update stays idle
        // until here.
        isMove = true;
        mArrowType = arrowType;
        mDesWidth = w;
        mDesHeight = h;
    }
}
