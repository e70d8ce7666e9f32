/*
 * Shows server announcements as a single line of text that scrolls across a banner, one message at
 * a time. ShowAnnounce queues each incoming message and starts playback if the banner is hidden.
 * Show takes the head of the queue, builds its text with GetWords and starts AdjustTalkRect, which
 * waits a frame for the text width before placing the off-screen start and end points. MoveAgain
 * then chains iTween moves, each one calling MoveAgain again when it finishes, until the message
 * has scrolled mDisplayCount times. After that the next queued message plays, or the banner is
 * hidden.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Announce : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other code can reach the banner through the class.
    /// </summary>
    public static Announce instance;

    public GameObject bg;

    RectTransform rectTran;
    /// <summary>
    /// Banner width, read once in Awake; later size changes to the banner are not picked up.
    /// </summary>
    float rectW;
    public RectTransform mText;
    public Transform leftP, rightP;

    /// <summary>
    /// Seconds for one full scroll pass from right to left.
    /// </summary>
    float actionL = 8;

    int mTimes = 3;
    int tmpTimes = 0;
    /// <summary>
    /// Pending messages. Index 0 is always the next one Show plays.
    /// </summary>
    List<ClientNetMsg.MsgAnnouncementNotice> msgs = new List<ClientNetMsg.MsgAnnouncementNotice>();
    ClientNetMsg.MsgAnnouncementNotice curMsg;

    void Awake()
    {
        instance = this;
        rectTran = bg.transform as RectTransform;
        rectW = rectTran.rect.width;
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// A message that arrives while the banner is busy just waits in the queue, unless it is a
    /// shutdown notice. A shutdown notice stops the running scroll and is put in front of the
    /// interrupted message. That message later replays from its first pass, because Show resets
    /// tmpTimes.
    /// </summary>
    public void ShowAnnounce(ClientNetMsg.MsgAnnouncementNotice msg)
    {
        msgs.Add(msg);
        if (!bg.activeInHierarchy)
        {
            Show();
        }
        else if (msg.mType == ClientNetMsg.MsgAnnouncementNotice.EType.ServerWillShutdown)
        {
            iTween.Stop();
            // Inserting curMsg first and then msg leaves the queue as [msg, curMsg, ...rest], so
            // the shutdown notice plays first.
            msgs.Insert(0,curMsg);
            msgs.Insert(0, msg);

            Show();
        }
    }

    private void Show()
    {
        bg.SetActive(true);

        // Precondition: the queue is not empty. Both callers add a message or check msgs.Count
        // before calling.
        curMsg = msgs[0];
        msgs.Remove(curMsg);

        mTimes = curMsg.mDisplayCount;
        tmpTimes = 0;
        string words=GetWords();
        mText.GetComponent<Text>().text = words;
        // The width is measured one frame later in AdjustTalkRect, after UI layout has sized the
        // text to the new string.
        StartCoroutine(AdjustTalkRect());
    }

    /// <summary>
    /// Item notices carry a parameter like "&lt;type&gt;|&lt;id&gt;". The type picks a config map,
    /// the id picks the entry, and its Name replaces "{$itemname}" in the content. An unknown type
    /// leaves the name empty, so the placeholder is simply removed. The other listed types return
    /// the content unchanged, and any other type gives an empty line.
    /// </summary>
    private string GetWords()
    {
        switch (curMsg.mType)
        {
            case ClientNetMsg.MsgAnnouncementNotice.EType.GetItemNotice:
                string message = curMsg.mContent;
                string[] paramStr = curMsg.mParams[0].Split('|');
                string itemName=string.Empty;
                switch((GlobalDefine.EItemType)System.Convert.ToInt32(paramStr[0]))
                {
                    case GlobalDefine.EItemType.Card:
                        itemName = StaticDataMgr.mInstance.cardConfigDataMa[System.Convert.ToInt32(paramStr[1])].Name;
                        break;
                    case GlobalDefine.EItemType.Potion:
                        itemName = StaticDataMgr.mInstance.drugConfigDataMap[System.Convert.ToInt32(paramStr[1])].Name;
                        break;
                    case GlobalDefine.EItemType.Material:
                        itemName = StaticDataMgr.mInstance.materialDataMap[System.Convert.ToInt32(paramStr[1])].Name;
                        break;
                    default:break;
                }
               return  message.Replace("{$itemname}", itemName);
            case ClientNetMsg.MsgAnnouncementNotice.EType.PlainString:
                return curMsg.mContent;
            case ClientNetMsg.MsgAnnouncementNotice.EType.PVPIsAvailableNotice:
                return curMsg.mContent;
            case ClientNetMsg.MsgAnnouncementNotice.EType.PVPPositionChangedNotice:
                return curMsg.mContent;
            case ClientNetMsg.MsgAnnouncementNotice.EType.PVPWillBeAvailableNotice:
                return curMsg.mContent;
            case ClientNetMsg.MsgAnnouncementNotice.EType.ServerWillShutdown:
                return curMsg.mContent;
            default:
                return string.Empty;
        }
      
    }

    IEnumerator AdjustTalkRect()
    {
        // Waits one frame so mText.rect reflects the text that was just set.
        yield return null;
        float textW = mText.rect.width;
        // Places the end points half a text width plus half a banner width from the centre, so the
        // text starts and ends fully outside the banner. Example: text 400 wide, banner 600 wide
        // gives points at -500 and +500. At +500 the text's left edge sits at 300, the banner's
        // right edge.
        leftP.localPosition = new Vector3(-textW / 2 - rectW / 2, 0, 0);
        rightP.localPosition = new Vector3(+textW / 2 + rectW / 2, 0, 0);
        MoveAgain();
    }

    /// <summary>
    /// Called once from AdjustTalkRect and then as each tween's oncomplete, so each call is one
    /// pass. A mDisplayCount of zero or less skips scrolling and moves straight to the next
    /// message.
    /// </summary>
    void MoveAgain()
    {
        if (tmpTimes < mTimes)
        {
            // Snaps back to the right point before every pass so each pass covers the same
            // distance.
            mText.localPosition = rightP.localPosition;
            Move(mText.gameObject, leftP.position, gameObject, "MoveAgain", actionL);
            tmpTimes++;
        }
        else
        {
            mText.GetComponent<Text>().text = string.Empty;

            if (msgs.Count > 0)
            {
                Show();
            }
            else
            {
                bg.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The callback is named by string. iTween calls it on loadObj when the tween ends, so the
    /// method must exist on a component of that object.
    /// </summary>
    private void Move(GameObject obj, Vector3 pos, GameObject loadObj, string endCallBack, float time)
    {
        Hashtable ht = new Hashtable();
        ht.Add("position", pos);
        ht.Add("time", time);
        ht.Add("easetype", iTween.EaseType.linear);
        if (!string.Empty.Equals(endCallBack) && endCallBack != null)
        {
            ht.Add("oncomplete", endCallBack);
            ht.Add("oncompletetarget", loadObj);
        }
        iTween.MoveTo(obj, ht);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
