/*
 * Builds the PVP screen's objects and hooks its buttons, and, for the battle scene, the PvP result
 * layer and opponent wait. WirePvp takes the UIPVP component from the Menu's PVP slot and fills
 * its array fields with placeholders through Items. It then reparents each page's controls under
 * that page with Under, so they show and hide with it, and adds click listeners. WirePvpGame works
 * on a layer and button manager passed in by the caller.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CardGame.Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// The PvP screen: its tabs, four pages
        /// (index, match, ladder, rank) with their buttons, the opponent slots, the ladder roles
        /// (the enemy's portrait rolls while searching) and the rank row prefab.
        /// </summary>
        static partial void WirePvp(MenuMgr menu)
        {
            UIPVP pvp = menu.systemUIs[(int)UIID.PVP].GetComponent<UIPVP>();
            Items(pvp, "tabBtns", 2);
            pvp.tabBtns[0].onClick.AddListener(pvp.ClickBattleTab);
            pvp.tabBtns[1].onClick.AddListener(pvp.ClickRankTab);
            Items(pvp, "mPages", 4);
            // The page order set by Items fixes the meaning of each index: 0 index, 1 match, 2
            // ladder, 3 rank.
            Transform index = pvp.mPages[0].transform, match = pvp.mPages[1].transform, ladder = pvp.mPages[2].transform, rank = pvp.mPages[3].transform;
            Tap(pvp, "BtnBack", pvp.ClickBack);
            Tap(pvp, "BtnAddCoin", pvp.ClickAddCoin);
            Tap(pvp, "BtnAddDiamond", pvp.ClickAddDiamond);
            Tap(index, "BtnMatch", pvp.ClickMatch);
            Tap(index, "BtnLadder", pvp.ClickLadder);

            Items(pvp, "roles", 5);
            for (int i = 0; i < pvp.roles.Length; i++)
            {
                // Copying i gives each closure its own slot; capturing the loop variable would
                // pass the final count to every button.
                int slot = i;
                pvp.roles[i].transform.SetParent(match);
                pvp.roles[i].GetComponent<Button>().onClick.AddListener(() => pvp.ClickMatchChallenge(slot));
            }
            Under(match, pvp.matchRestCnt, pvp.addMatchTimesBtn, pvp.button_MatchFresh, pvp.matchTitle, pvp.challengeTitle, pvp.dailyChallengeTip);
            pvp.addMatchTimesBtn.onClick.AddListener(pvp.ClickAddMatchTimes);
            pvp.button_MatchFresh.onClick.AddListener(pvp.ClickFreshMatchEnemy);
            Tap(match, "BtnBackToIndex", pvp.ClickBackToIndex);

            Under(ladder, pvp.ladderRolesRoot, pvp.button_LadderSearch.transform, pvp.button_LadderQuitSearch.transform, pvp.ladderChallengeTitle);
            pvp.button_LadderSearch.GetComponent<Button>().onClick.AddListener(pvp.ClickSearchLadderBattle);
            pvp.button_LadderQuitSearch.GetComponent<Button>().onClick.AddListener(pvp.ClickQuitSearchLadder);
            Tap(ladder, "BtnBackToIndex", pvp.ClickBackToIndex);
            // i takes only 0 and 2, so two ladder roles get RoleInfo and only child 2 also gets
            // ImageRoll.
            for (int i = 0; i <= 2; i += 2)
            {
                GameObject role = pvp.ladderRolesRoot.GetChild(i).GetChild(2).parent.gameObject;
                role.AddComponent<RoleInfo>();
                if (i == 2)
                {
                    role.AddComponent<ImageRoll>();
                }
            }

            Items(pvp, "rankTabBtns", 2);
            pvp.rankTabBtns[0].onClick.AddListener(pvp.ClickRankLadder);
            pvp.rankTabBtns[1].onClick.AddListener(pvp.ClickRankLevel);
            Items(pvp, "svRankLabels", 4);
            Under(rank, pvp.rankTabBtns[0], pvp.rankTabBtns[1], pvp.myRankLabel, pvp.myRankV, pvp.rankUpdateTip, pvp.rankTitle, pvp.rankItemContentor, pvp.pageProgress);
            Under(rank, pvp.svRankLabels);
            // The ranking's five page marks, one lit for the scrolled fifth of the list.
            for (int i = 0; i < 5; i++)
            {
                Prefab("Page" + i, pvp.pageProgress);
            }
            // Drops the placeholder row and points rankItem at the Resources prefab, so later rows
            // are copied from that prefab.
            Object.Destroy(pvp.rankItem);
            pvp.rankItem = Resources.Load<GameObject>("RankItem");
        }

        /// <summary>
        /// The battle scene's PvP parts: the PvP scene's NPC list, the result layer's clips (their
        /// event shows score and prize) and its back button, and the real-time match's wait for the opponent.
        /// </summary>
        static void WirePvpGame(Game.PvpResultLayer layer, Game.BtnMgr buttons)
        {
            Resources.Load<GameObject>("Scene/Sc06").GetComponent<Game.NpcMgr>().NpcList = new System.Collections.Generic.List<GameObject>();
            // Win and fail share one event array, so both clips raise the same score-and-prize
            // event at time 1.
            Animator.Events["PvpWin"] = Animator.Events["PvpFail"] = new[] { Clip("ShowPvpScoreAndPrize", 1f) };
            Button(Prefab("BtnBack", layer.transform), buttons.BackBtnCallback);
            // Parenting to the layer's root places the wait overlay at the top of the layer's
            // hierarchy, not inside the layer.
            Game.EnemyLoading loading = Prefab("EnemyLoading", layer.transform.root).AddComponent<Game.EnemyLoading>();
            loading.loadtext.transform.SetParent(loading.enemyload.transform);
            // The wait starts hidden; its text was moved under enemyload so that hiding enemyload
            // hides the text too.
            loading.enemyload.SetActive(false);
        }

        /// <summary>
        /// Reparents each given component's transform under page in argument order; an empty list
        /// changes nothing.
        /// </summary>
        static void Under(Transform page, params Component[] parts)
        {
            foreach (Component part in parts)
            {
                part.transform.SetParent(page);
            }
        }
    }
}
