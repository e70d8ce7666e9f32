/*
 * Wires the mail, task, daily-reward and reward-centre screens, the menu list's reward entry, the
 * Bar's mail and task buttons, the card detail panel and the announcement banner to their
 * handlers. Row prefabs are loaded from Resources, and where a listener goes onto the asset itself
 * FirstWiring guards it. Sprites builds the numbered sprite lists these screens use. TaskTip
 * builds the popup kept across scenes and hands its object back to the caller.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CardGame.Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// Mail, tasks, the daily login reward, the reward centre, the red dots and the
        /// announcement banner, as the Menu scene held them.
        /// </summary>
        static partial void WireMail(MenuMgr menu)
        {
            UIEmail email = menu.systemUIs[(int)UIID.EMAIL].GetComponent<UIEmail>();
            // Sprites appends 0 and 1 to the path, loading Email/open0 and Email/open1 in that
            // order.
            email.mSprite_Open = Sprites("Email/open", 2);
            email.mPrefab_Email = Resources.Load<GameObject>("EmailRow");
            // The listener lands on the loaded asset that rows are copied from, not on a scene
            // copy, so it is added only when FirstWiring passes.
            if (FirstWiring(email.mPrefab_Email))
            {
                Button(email.mPrefab_Email, email.mPrefab_Email.GetComponent<EmailItems>().ClickReceiveBtn);
            }
            Tap(email, "BtnGetAll", email.ClickGetAll);
            Tap(email, "BtnDeleteRead", email.ClickDeleteRead);
            Tap(email, "BtnBack", email.ClickBack);
            EmailDetail detail = email.mMailDetails;
            detail.mSprite_RewardIcon = Sprites("Email/reward", 2);
            // The detail's buttons are plain GameObjects here, so each gets a fresh Button
            // component before its listener.
            detail.mButton_GetAll.AddComponent<Button>().onClick.AddListener(detail.ClickRecieve);
            detail.mButton_Close.AddComponent<Button>().onClick.AddListener(detail.ClickRecieve);

            UITask task = menu.systemUIs[(int)UIID.TASK].GetComponent<UITask>();
            task.mSprite_RewardIcon = Sprites("Task/reward", 4);
            Tap(task, "BtnBack", task.ClickBack);

            UIDailyLoginReward daily = menu.systemUIs[(int)UIID.DAILYLOGINREWARD].GetComponent<UIDailyLoginReward>();
            Tap(daily.mCardDetail.transform, "BtnConfirm", daily.ClickDetailConfirm);
            daily.mCardDetail.SetActive(false);
            Tap(daily, "BtnSure", daily.ClickSureBtn);

            UIReward reward = menu.systemUIs[(int)UIID.Reward].GetComponent<UIReward>();
            Transform view = Prefab("Scroll", reward.transform).GetComponent<ScrollRect>().transform;
            Transform viewport = Prefab("Viewport", view).transform;
            // Three empty RectTransforms named mContent0 to mContent2 become the tab contents
            // under the viewport, matching the three tab buttons, the three texts and the Golden,
            // Online and Gift handlers.
            reward.mContent = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                reward.mContent[i] = new GameObject("mContent" + i).AddComponent<RectTransform>();
                reward.mContent[i].SetParent(viewport);
            }
            Items(reward, "mTabButtons", 3);
            Items(reward, "mTabText", 3);
            Tap(reward, "BtnGolden", reward.ClickGoldenButton);
            Tap(reward, "BtnOnline", reward.ClickOnlineButton);
            Tap(reward, "BtnGift", reward.ClickGiftButton);
            Tap(reward, "BtnGetGift", reward.ClickGetGift);
            Tap(reward, "BtnBack", reward.ClickBack);
            UIMenuList list = UIMenuList.Instance;
            list.mAllSettings.SetActive(false);
            Tap(list, "BtnMenuList", list.ClickAllSettings);
            Tap(list.mAllSettings.transform, "BtnReward", list.ClickReward);

            BarUI.Bar bar = menu.systemUIs[(int)UIID.BAR].GetComponent<BarUI.Bar>();
            Tap(bar, "BtnEmail", bar.ClickEmail);
            Tap(bar, "BtnTask", bar.ClickTask);
            Prefab("FreshEmailandTaskTip", menu.systemUIs[(int)UIID.BAR].transform).AddComponent<FreshEmailandTaskTip>();
            // CardDetail is added at run time to systemUIs[12], then its own info objects are
            // swapped for the panels UIDetail already has on that object.
            DetailUI.CardDetail cardDetail = menu.systemUIs[12].AddComponent<DetailUI.CardDetail>();
            cardDetail.openAnnounce.SetActive(false);
            // Its captions head UIDetail's panels: the current values, the next ones and the cost row.
            UIDetail cardScreen = menu.systemUIs[12].GetComponent<UIDetail>();
            foreach (Transform blank in new[] { cardDetail.curInfo, cardDetail.nextInfo, cardDetail.extraConsume.transform })
            {
                // Destroy waits until the end of the frame, and the three fields are reassigned
                // right after, so nothing later refers to the removed objects.
                Object.Destroy(blank.gameObject);
            }
            // Each replacement sits two levels above the UIDetail field: curQ's grandparent,
            // nextQ's grandparent, and the GameObject of upgradeCost's grandparent.
            cardDetail.curInfo = cardScreen.curQ.transform.parent.parent;
            cardDetail.nextInfo = cardScreen.nextQ.transform.parent.parent;
            cardDetail.extraConsume = cardScreen.upgradeCost.transform.parent.parent.gameObject;
            // The banner is built without a parent and starts with its background hidden.
            Announce banner = Prefab("Announce").AddComponent<Announce>();
            banner.bg.SetActive(false);
        }

        /// <summary>
        /// The task-completion popup and its claim button, hidden until a finished task shows it.
        /// One is kept across scenes: a task's notice reaches it in battle, and the chapter map or
        /// the hub shows it.
        /// </summary>
        static GameObject TaskTip()
        {
            TaskTipMgr tip = Prefab("TaskTipMgr").AddComponent<TaskTipMgr>();
            tip.taskTip.SetActive(false);
            tip.taskTipShade.SetActive(false);
            // Title, content and new-task list are moved under taskTip, so hiding or showing
            // taskTip carries them with it.
            foreach (Component part in new Component[] { tip.taskTitle, tip.mContent, tip.newTasks })
            {
                part.transform.SetParent(tip.taskTip.transform);
            }
            Tap(tip.taskTip.transform, "BtnRecieve", tip.ClickRecieve);
            // The object is returned so the caller can keep this one instance across scenes.
            return tip.gameObject;
        }

        /// <summary>
        /// Loads name0 up to name followed by count minus one, in order; a count of zero gives an
        /// empty list, and a missing sprite gives a null entry.
        /// </summary>
        static List<Sprite> Sprites(string name, int count)
        {
            List<Sprite> sprites = new List<Sprite>();
            for (int i = 0; i < count; i++)
            {
                sprites.Add(Resources.Load<Sprite>(name + i));
            }
            return sprites;
        }
    }
}
