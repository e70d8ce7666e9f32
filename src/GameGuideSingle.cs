/*
 * Shows one tutorial step each time its object is enabled. It sets a localized line of text, waits
 * mTime seconds, sizes the speech bubble to the text and shows it, then applies the highlight mode
 * chosen by lightType. Depending on the mode, it places pointLight over lightPos, attaches an
 * ObjFollower to rootObj that tracks lightPos through the main and UI cameras, shows a skill
 * selection, or switches the shared lights through GameGuide. GuideFollowerTip retargets the step
 * at a desk slot by index before showing it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Game;

public class GameGuideSingle : MonoBehaviour
{
    public GameObject mText;
    public GameObject mRoot;
    /// <summary>
    /// String ID passed to StrMgr.Get for the bubble text.
    /// </summary>
    public int mTalkID;
    /// <summary>
    /// Seconds to wait after setting the text before the bubble appears.
    /// </summary>
    public float mTime;
    public GameObject pointLight;
    public GameObject lightPos;
    /// <summary>
    /// Selects the mode in LightModeChose. Values without a case only activate mRoot.
    /// </summary>
    public int lightType;
    public GameObject rootObj;
    public Camera mCamera;
    public int cost;
    void Start()
    {
    }
    void Awake()
    {
    }
    void OnEnable()
    {
        // Starts a fresh RootActive on every enable. Deactivating the object stops a pending one.
        CurrentOnEnable();
    }
    void Update()
    {
      
    }
    void LightModeChose()
    {
        switch (lightType)
        {
            case 2:
                pointLight.SetActive(true);
                FindOneCost();
                // Keeps the light's own height and takes only x and z from the target.
                pointLight.transform.position = new Vector3(lightPos.transform.position.x, pointLight.transform.position.y, lightPos.transform.position.z);
                break;
            case 1:
                pointLight.SetActive(true);
                pointLight.transform.position = new Vector3(lightPos.transform.position.x, pointLight.transform.position.y, lightPos.transform.position.z);
                break;
            case 0:
                pointLight.SetActive(false);
                break;
            case 4:
                FindOneCost();
                TurnOnLight();
                pointLight.SetActive(false);
                break;
            case 5:
                FindSkill();
                lightPos.GetComponent<SkillEffect>().ShowSelected();
                pointLight.SetActive(false);
                break;
            case 6:
                TurnOnLightp();
                pointLight.SetActive(false);
                break;
            case 9:
                pointLight.SetActive(true);
                FindOneCost();
                pointLight.transform.position = new Vector3(lightPos.transform.position.x, pointLight.transform.position.y, lightPos.transform.position.z);
                break;
            default:
                break;
        }
        // Runs after every mode, including unknown ones.
        mRoot.SetActive(true);
    }
    public void GoLast()
    {
        // Clears the skill selection that mode 5 turned on.
        lightPos.GetComponent<SkillEffect>().closeSelected();
    }

    void FindOneCost()
    {
        // Configures the follower only when none exists, so lightPos at the first call stays the
        // tracked object. A missing child named Image, jiantou1 or Button, or a missing MainCamera
        // or UICamera tag, makes these lines throw.
        if (rootObj.GetComponent<ObjFollower>() == null)
        {
            rootObj.AddComponent<ObjFollower>();
            rootObj.GetComponent<ObjFollower>().obj = lightPos;
            rootObj.GetComponent<ObjFollower>().mCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
            rootObj.GetComponent<ObjFollower>().UICamera = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
            rootObj.GetComponent<ObjFollower>().mImage = rootObj.transform.FindChild("Image").gameObject;
            rootObj.GetComponent<ObjFollower>().mArrow = rootObj.transform.FindChild("jiantou1").gameObject;
            rootObj.GetComponent<ObjFollower>().mButton = rootObj.transform.FindChild("Button").gameObject;
            rootObj.GetComponent<ObjFollower>().is3D = true;
        }
       
    }
    void FindSkill()
    {
        if (rootObj.GetComponent<ObjFollower>() == null)
        {
            rootObj.AddComponent<ObjFollower>();
            rootObj.GetComponent<ObjFollower>().obj = lightPos;
            rootObj.GetComponent<ObjFollower>().mCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
            rootObj.GetComponent<ObjFollower>().UICamera = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
            rootObj.GetComponent<ObjFollower>().mImage = rootObj.transform.FindChild("Image").gameObject;
            rootObj.GetComponent<ObjFollower>().mArrow = rootObj.transform.FindChild("jiantou1").gameObject;
            rootObj.GetComponent<ObjFollower>().mButton = rootObj.transform.FindChild("Button").gameObject;
            rootObj.GetComponent<ObjFollower>().is3D = true;
        }
    }

    IEnumerator AdjustGainItemsInfoHeight()
    {
        yield return null;
       
    }
    public void GuideFollowerTip(int index)
    {
        // The last slot whose mSlotIdx equals index becomes lightPos. If none match, lightPos
        // keeps its previous value.
        for (int i = 0; i < GameLogic.mInstance.deskIndx.Length; i++)
        {
            if (GameLogic.mInstance.deskIndx[i].GetComponent<DeskSlot>().mSlotIdx == index)
            {
                lightPos = GameLogic.mInstance.deskIndx[i];
            }
        }
        // As in FindOneCost, an existing follower keeps its earlier target, so a new slot index
        // does not retarget it.
        if (rootObj.GetComponent<ObjFollower>() == null)
        {
            rootObj.AddComponent<ObjFollower>();
            rootObj.GetComponent<ObjFollower>().obj = lightPos;
            rootObj.GetComponent<ObjFollower>().mCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
            rootObj.GetComponent<ObjFollower>().UICamera = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
            rootObj.GetComponent<ObjFollower>().mImage = rootObj.transform.FindChild("Image").gameObject;
            rootObj.GetComponent<ObjFollower>().mArrow = rootObj.transform.FindChild("jiantou1").gameObject;
            rootObj.GetComponent<ObjFollower>().mButton = rootObj.transform.FindChild("Button").gameObject;
            rootObj.GetComponent<ObjFollower>().is3D = true;
        }
        GameGuide.mInstance.TurnOffLight();
        GameGuide.mInstance.go2.SetActive(false);
        pointLight.SetActive(true);
        // If this object was inactive, enabling it also starts RootActive through OnEnable.
        this.gameObject.SetActive(true);
        pointLight.transform.position = new Vector3(lightPos.transform.position.x, pointLight.transform.position.y, lightPos.transform.position.z);
        
    }
    public void TurnOnLight()
    {
        GameGuide.mInstance.TurnOnLight();
    }
    public void TurnOnLightp()
    {
        GameGuide.mInstance.TurnOnLight();
    }
    public void CurrentOnEnable()
    {
        
            StartCoroutine(RootActive());
    }
    IEnumerator RootActive()
    {
        mText.GetComponent<Text>().text = StrMgr.Get(mTalkID);
        yield return new WaitForSeconds(mTime);
        ((RectTransform)mText.transform.parent.gameObject.transform).sizeDelta = new Vector2(((RectTransform)mText.transform).rect.width + 40, mText.GetComponent<Text>().preferredHeight + 30);
        mText.transform.parent.gameObject.SetActive(true);
        LightModeChose();
    }
    /// <summary>
    /// Rebuilds the text with wrapping. Words are appended while the running character count is 20
    /// or less. After that, a newline goes before the next word and the count restarts at that
    /// word's length. For example, words of 10, 12 and 2 letters put the first two on one line
    /// (count 22) and the last on a new line.
    /// </summary>
    void SetTextSize()
    {
        mText.GetComponent<Text>().text = string.Empty;
        string[] str = StrMgr.Get(mTalkID).Split(' ');
        int lenth = 0;
        foreach (string temp in str)
        {
            if (lenth <= 20)
            {
                mText.GetComponent<Text>().text += temp + " ";
                lenth += temp.Length;
                
            }
            else
            {
                mText.GetComponent<Text>().text += '\n';
                mText.GetComponent<Text>().text += temp + " ";
                lenth = temp.Length;
            }
        }
    }

}
