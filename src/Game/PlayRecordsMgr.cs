/*
 * Keeps the on-screen list of played-card coins. Each new coin is placed at FirstCoinPos under the
 * scroll background, and every tracked coin then slides up by one coin height. Trimming the list
 * to seven is delayed until the slide has finished.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Game
{
    public class PlayRecordsMgr : MonoBehaviour
    {
        public static PlayRecordsMgr mInstance;
        public GameObject CardCoinPrefab;
        public GameObject ScorllBg;
        public GameObject FirstCoinPos;
        [HideInInspector]
        public List<GameObject> playerRecords = new List<GameObject>();
        public GameObject CardDesc;
        public GameObject CardDescBg;
        void Awake()
        {
            mInstance = this;
        }

        public void AddPlayRecordsMgr(GameCardObj card, long SrcAccountID)
        {
            GameObject newcard = Instantiate(CardCoinPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            newcard.transform.SetParent(ScorllBg.transform);
            newcard.GetComponent<Image>().SetNativeSize();
            newcard.transform.localPosition = FirstCoinPos.transform.localPosition;
            newcard.GetComponent<CardCoin>().SetCardInfo(card, SrcAccountID);

            // The scale read after SetParent divides the move distance below; for example, a rect
            // height of 100 with mScale 0.5 moves each coin up by 200.
            float mScale = newcard.GetComponent<RectTransform>().localScale.x;
            newcard.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            playerRecords.Add(newcard);

            foreach (GameObject go in playerRecords)
            {
                iTween.MoveBy(go, new Vector3(0, go.GetComponent<RectTransform>().rect.height * 1.0f / mScale, 0), 0.2f);
            }

            // Runs 0.3 s later, after the 0.2 s moves have finished; each add schedules exactly
            // one trim.
            Invoke("RemoveCoinFromList", 0.3f);
        }

        public void RemoveCoinFromList()
        {
            if (playerRecords.Count > 7)
            {
                // Drops only the oldest list entry; the coin object stays under ScorllBg but is no
                // longer moved by later additions.
                playerRecords.RemoveAt(0);
            }
        }
    }
}
