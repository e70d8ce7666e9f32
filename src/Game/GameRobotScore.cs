/*
 * Turns board events into a plan score. initplanScore resets the running total and fills ScoreList
 * with ten weights, most of them scaled by a hero's hp ratio. UpdateScore then adds dt times the
 * weight at the index given by a GameRobotAddScoreType value, so that enum's values must line up
 * with the list order. initplanScore must run before UpdateScore.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Game{
	public class GameRobotScore :MonoBehaviour{
		public static GameRobotScore mInstance;

		//得分权重
		//玩家
		public float PlayerHeroHpMin;
		public float PlayerHeroHpMax;
		public float PlayerFollowHpMin;
		public float PlayerFollowHpMax;

		//玩家随员死亡
		public float PlayerfollowDieMin;
		public float PlayerfollowDieMax;
		public float playerDeskCardNum;
		public float AiHeroHpMin;
		public float AiHeroHpMax;
		public float AiFollowHpMin;
		public float AiFollowHpMax;
		//随从死亡
		public float AiFollowDieMin;
		public float AiFollowDieMax;
		public float AIDeskCardNum;
		//英雄死亡
		public float PlayerHeroDie;
		public float AiHeroDie;

		private float EndSocre;
		private List<float> ScoreList;


		/// <summary>
		/// The last instance to wake becomes the shared mInstance.
		/// </summary>
		private void Awake(){
			mInstance = this;
		}
		public void initplanScore(){
			EndSocre = 0;
			ScoreList = new List<float> ();
			float Player_HeroInitHp = GameLogic.mInstance.netInterface.playerInfoList [0].mHeroInfo.mInitHp;
			float Player_HeroHp = GameLogic.mInstance.netInterface.playerInfoList [0].mHeroInfo.mHp;
			float Enemy_HeroInitHp = GameLogic.mInstance.netInterface.playerInfoList [1].mHeroInfo.mInitHp;
			float Enemy_HeroHp = GameLogic.mInstance.netInterface.playerInfoList [1].mHeroInfo.mHp;

			//玩家英雄

			float dv = PlayerHeroHpMax - PlayerHeroHpMin;
			// Example: Min 1, Max 5 and a hero at 15 of 30 hp give 1 + 4 × 0.5 = 3.
			dv=PlayerHeroHpMin+dv*(Player_HeroHp/Player_HeroInitHp);
			ScoreList.Add (dv);


			dv = PlayerFollowHpMax - PlayerFollowHpMin;
			// Reversed interpolation: this weight falls from Max toward Min as the player hero's
			// hp ratio rises.
			dv = PlayerFollowHpMax - dv*(Player_HeroHp/Player_HeroInitHp);
			ScoreList.Add (dv);

			//玩家随员
			dv = PlayerfollowDieMax - PlayerfollowDieMin;
			dv = PlayerfollowDieMax - dv*(Player_HeroHp/Player_HeroInitHp);
			ScoreList.Add (dv);

			//玩家场上卡牌数
			dv = playerDeskCardNum;
			// Stored negated, unlike AIDeskCardNum below.
			dv *= -1;
			ScoreList.Add (dv);

			//敌方英雄
			dv = AiHeroHpMax - AiHeroHpMin;
			dv=AiHeroHpMin+dv*(Enemy_HeroHp/Enemy_HeroInitHp);
			ScoreList.Add (dv);

			//敌方随从

			dv = AiFollowHpMax - AiFollowHpMin;
			dv=AiFollowHpMin+dv*(Enemy_HeroHp/Enemy_HeroInitHp);
			ScoreList.Add (dv);

			//敌方随从死亡

			dv = AiFollowDieMax - AiFollowDieMin;
			dv=AiFollowDieMin+dv*(Enemy_HeroHp/Enemy_HeroInitHp);
			ScoreList.Add (dv);

			//敌方场上卡牌数
			dv = AIDeskCardNum;
			ScoreList.Add (dv);


			// These two fixed entries are not taken from inspector fields.
			dv = 100000f;
			ScoreList.Add (dv);
			dv = -100000f;
			ScoreList.Add (dv);

		}

		public float Score(){
			return EndSocre;
		}

		public void UpdateScore(GameRobotAddScoreType scoreType,float dt){
			EndSocre += dt * ScoreList [(int)scoreType];
		}
	}
}
