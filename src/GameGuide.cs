/*
 * Holds the stage 0 battle tutorial objects as a singleton. Other scripts call its public methods
 * to show or hide specific guide panels; GameGuideSingle, for example, calls TurnOffLight and
 * TurnOnLight and toggles go2. StartGuide records the active lights and opens the first back panel
 * and the background. Most other methods toggle a single GameObject, often only when GameLogic's
 * StageID is 0. FinishedLast and FightGuideFinished set the local player's guide ID to 2 when the
 * current guide group is 0 or 1.
 */
using UnityEngine;
using System.Collections.Generic;
using Game;
using UnityEngine.UI;

public class GameGuide : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance is the one referenced.
    /// </summary>
    public static GameGuide mInstance=null;   
    /// <summary>
    /// Filled by StartGuide and never cleared, so calling StartGuide twice adds duplicates.
    /// </summary>
    public List<GameObject> lightActive = new List<GameObject>();
    public int mCardNumO = 1;
    public int mCardNumT = 1;
    public GameObject mBackGround;
    public GameObject[] mBack;
    public GameObject obj2;
    public GameObject go1;
    public GameObject go2;
    public GameObject go3;
    
    public GameObject mTip1;
    public GameObject mTip2;
    public GameObject mSkillGuide;

    public Object[] objs;
    
    public GameObject rootObj;
    public GameObject sypGuide;
    public GameObject winGuide;
    public GameObject winGuideBack;
    public bool isCanRemove;
    public bool isFinished;
    public bool isCardCanTouch;
    public GameObject lightObj;
    public GameObject mBlood;

    void Awake()
    {
        mInstance = this;
    }
    void Start()
    {
       
    }
    void Update()
    {
       
        // Re-hides go3 every frame during a stage 0 PvE game, so anything that activates it is
        // undone on the next frame.
        if (Game.GameLogic.mInstance.StageID == 0 && Game.GameLogic.mInstance.gametype==Game.EGameType.GameType_Pve)
        {
            go3.SetActive(false);
        }
    }
    /// <summary>
    /// In stage 0, shows the spy guide and its parent and hides go2.
    /// </summary>
    public void GuidesSpy()
    {
        if (Game.GameLogic.mInstance.StageID == 0)
        {
            sypGuide.SetActive(true);
            go2.SetActive(false);
            sypGuide.transform.parent.gameObject.SetActive(true);
            for (int i = 0; i < lightActive.Count; i++)
            {
            }
        }
    }
    public void WinGuide()
    {
    }
   public void TurnOnLight()
    {
       
    }
    public void TurnOffLight()
    {
        for (int i = 0; i < lightActive.Count; i++)
        {
           
        }
    }
    public void WinBackGuide()
    {
        if (Game.GameLogic.mInstance.StageID == 0)
        {
            winGuide.SetActive(false);
            winGuideBack.SetActive(true);
            // Turns off UI raycasting on the background's canvas, so its elements stop taking
            // clicks while winGuideBack shows.
            mBackGround.GetComponent<GraphicRaycaster>().enabled = false;
        }
    }
    public void WinGetCardGuide()
    {
        if (Game.GameLogic.mInstance.StageID == 0)
        {
            winGuide.SetActive(true);
        }
    }
    public void CardUnRemove()
    {
        if (Game.GameLogic.mInstance.StageID == 0)
        {
            if(Game.GameLogic.mInstance.mConLevel == 1)
            {
                 
            }
            if(Game.GameLogic.mInstance.mConLevel == 3)
            { 
                  
            }
    
        }
    }
    public void CardCanRemove()
    {
        if (Game.GameLogic.mInstance.StageID == 0)
        {   
            isCanRemove = true;
        }
    }
    public void BackUnActive()
    {
        mBackGround.SetActive(false);
    }
    /// <summary>
    /// Takes the target object as a parameter, so one method can serve any guide step.
    /// </summary>
    public void mGuideNext(GameObject go)
    {
        go.SetActive(true);
    }
    public void mGuideCurrent(GameObject go)
    {
        go.SetActive(false);
    }
    public void Next()
    {
        if(obj2!=null)
        obj2.SetActive(true);
    }
    public void StartGuide()
    {
        // FindObjectsOfTypeAll also returns inactive and non-scene objects. The activeSelf test
        // keeps only lights whose own object is active, and ignores whether their parents are.
        objs = Resources.FindObjectsOfTypeAll(typeof(Light));
        foreach (Object item in objs)
        {
            if (((Light)item).gameObject.activeSelf)
            {
                lightActive.Add(((Light)item).gameObject);
            }
        }
       
        for (int i = 0; i < lightActive.Count; i++)
        {
            
        }
        // Requires mBack to have at least one element.
        mBack[0].SetActive(true);
        mBackGround.SetActive(true);
    }
    public void CardInHandChose()
    {
        
    }
    public void FinishCard()
    {
        if(go1!=null)
        go1.SetActive(false);
    }
    public void FinishCardSpy()
    {
        if (sypGuide != null)
            sypGuide.SetActive(false);
    }
    public void RoundFinished()
    {
        if (go2 != null)
            go2.SetActive(true);
    }
    public void thisFinsh()
    {
        mBackGround.SetActive(false);
        for(int i=0;i<lightActive.Count;i++)
        {

        }
    }
    public void ShowTip()
    {
        if (mSkillGuide != null)
            sypGuide.SetActive(false);
        mSkillGuide.SetActive(true);
    }
    public void SetTenActive()
    {
        if (mTip2 != null)
        {
            mTip2.SetActive(true);
            mSkillGuide.SetActive(false);
            // Showing the second tip also completes the fight guide, and happens only when mTip2
            // is assigned.
            FightGuideFinished();
        }
    }
    /// <summary>
    /// Sets the guide ID to 2 only from group 0 or 1, then hides the passed object, the spy guide
    /// and the background.
    /// </summary>
    public void FinishedLast(GameObject obj)
    {
        if (PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 1 || PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 0)
        {
            PlayerMgr.GetInstance().mLocalPlayer.mGuideID = 2;
        }
        obj.SetActive(false);
        sypGuide.SetActive(false);
        mBackGround.SetActive(false);
    }
    public void BloodReFull()
    {
        if (Game.GameLogic.mInstance.StageID == 0)
        {
            mBlood.SetActive(true);
            // Shows the blood tip for 3 seconds. Invoke finds BloodTipUnActive by its name, so
            // renaming that method breaks the hide.
            Invoke("BloodTipUnActive", 3f);
        }
    }
    void BloodTipUnActive()
    {
        mBlood.SetActive(false);
    }
    public void FightGuideLast()
    {
        for (int i = 0; i < lightActive.Count; i++)
        {
}
        lightObj.SetActive(false);
    }
    public void FightGuideFinished()
    {
        for (int i = 0; i < lightActive.Count; i++)
        {
            
        }
        if (PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 1 || PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 0)
        {
            PlayerMgr.GetInstance().mLocalPlayer.mGuideID = 2;
        }
    }
} 
