using Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CardGame.Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// A chapter map: its ten stage icons (chapter 1's first is the tutorial stage) and the gold
        /// mine as the last icon, each tapped through ClickStage (or the guide's copy of it), the lines
        /// between them, the chapter buttons, the tips and the stage and mine tips with the reward card prefabs.
        /// </summary>
        static partial void WireChapter()
        {
            int chapter = GSceneMgr.instance.GetCurSceneID() - GSceneID.Chapter1 + 1;
            Add<EventSystem>("EventSystem");
            Tips();
            // The beginner guide's overlay: its copy of a stage icon opens a stage the map holds shut.
            ToturialMgr guide = Prefab("Toturial").AddComponent<ToturialMgr>();
            Items(guide, "mAnimation", 0);
            GameObject go = Prefab("UIChapter");
            go.SetActive(false);
            UIChapter ui = go.AddComponent<UIChapter>();
            ui.mCurChapterID = chapter;
            for (int j = 0; j <= 10; j++)
            {
                GameObject icon = Prefab("Stage" + j, ui.mLock);
                icon.AddComponent<Image>();
                icon.AddComponent<BoxCollider2D>();
                WorldMapUI.ClickStage stage = icon.AddComponent<WorldMapUI.ClickStage>();
                stage.mID = j == 10 ? OnlineReward.goldenCount + chapter : j == 0 && chapter == 1 ? 0 : (chapter - 1) * 10 + j + 1;
                Button(icon, () => guide.ChapterStage0(stage.mID)).GetComponent<Button>().interactable = false;
                Prefab("Number", icon.transform).AddComponent<Text>();
                if (j < 10)
                {
                    Prefab("Line" + j, ui.mLine_Lock);
                    Prefab("Line" + j, ui.mLine_UnLock);
                }
            }
            ui.mButton_ChangeChapter = new[] { Prefab("BtnLastChapter", go.transform), Prefab("BtnNextChapter", go.transform) };
            Button(Prefab("BtnBack", go.transform), ui.ClickBack);
            StageTipItems tip = ui.mStageTip;
            tip.SoldierCardPrefab = CardPrefab<GameCardSoldier>(EGameObjType.Soldier);
            tip.NeutralCard = CardPrefab<GameCardNeutra>(EGameObjType.Neutra);
            tip.DrugCardPrefab = CardPrefab<GameCardDrug>(EGameObjType.Potion);
            tip.MaterialCard = CardPrefab<GameCardMaterial>(EGameObjType.Material);
            Button(Prefab("BtnClose", tip.transform), tip.ClickBack);
            // The mine tip: an output's icon and amount share a row, which the tip hides for an
            // output the mine doesn't have.
            GoldenStageTipItems mine = ui.mGoldenStageTip;
            mine.icons_Little = Sprites("GoldMine/little", 3).ToArray();
            Button(Prefab("BtnClose", mine.transform), mine.ClickBack);
            Image[] icons = { mine.speedIcon_1, mine.chanliangIcon_1, mine.speedIcon_2, mine.chanliangIcon_2 };
            Text[] amounts = { mine.speed_1, mine.chanliang_1, mine.speed_2, mine.chanliang_2 };
            for (int i = 0; i < icons.Length; i++)
            {
                Transform row = Prefab("Row" + i, mine.transform).transform;
                icons[i].transform.SetParent(row);
                amounts[i].transform.SetParent(row);
            }
            go.SetActive(true);
        }
    }
}
