/*
 * Creates and sets up a follower object for each white-quality card config that has a hook hero,
 * then destroys them all one frame later; preLoadFlag keeps this to once per component.
 */
using UnityEngine;
using System.Collections;
using Game;

public class PrefabFactor : MonoBehaviour {
    private bool preLoadFlag = false;
    //道具预制体
    public GameObject coinBox;
    public GameObject diamondBox;
    public GameObject brozeBox;
    //随从预制体
    public GameObject commonFollower;
    public GameObject eliteFollower;
	void Awake()
    {
    }
    void Start () {
        if (!preLoadFlag)
        {
            PreLoadCommonFollowers();
            preLoadFlag = true;
        }
        
	}
    //加载各个随从体,用作缓存
    private void PreLoadCommonFollowers()
    {
        foreach (CardConfigData card in StaticDataMgr.mInstance.cardConfigDataMa.Values)
        {
            // Only cards with a nonzero mHookHeroID and white quality are instantiated, each given
            // the card's ID as a Soldier before ReceiveSkill runs.
            if (card.mHookHeroID != 0 && card.mQuality == CardQuality.Q_White)
            {
                GameObject followObj = Instantiate(commonFollower) as GameObject;
                followObj.transform.SetParent(this.transform);
                GameCardBase gtgCard = followObj.GetComponent<GameCardBase>();
                GameCardObj gameObj = new GameCardObj();
                gameObj.mProtoID = card.mID;
                gameObj.mType = Game.EGameObjType.Soldier;
                gtgCard.SetCardInfo(gameObj);
                gtgCard.ReceiveSkill();
            }
        }
        StartCoroutine(ClearPreLoadObj());
    }
    private IEnumerator ClearPreLoadObj()
    {
        // Waiting one frame keeps the new followers alive through a full frame before
        // ClearAllChildren destroys every child of this object.
        yield return null;
        UIUtil.ClearAllChildren(transform);
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void Create3DItem()
    {
    }
}
