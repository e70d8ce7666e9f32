/*
 * Holds per-match state for both players and turns static configuration records into runtime card,
 * skill, buff and effect objects. InitPlayerInfo picks a data source by game mode (the PVE stage
 * notice, the PVP notice, locally chosen test card lists, or the instant-PvP room response), fills
 * a PlayerInfo for each side, and builds each hero through CardObj. In every mode but instant PvP,
 * library entries for both sides are gathered into one list and passed to GameCardMgr.CreateCard.
 * CardObj calls carrySkill for each nonzero trigger skill ID, and it compares against account IDs
 * that InitPlayerInfo must assign first.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientNetMsg;
using ClientNetMsg.DataDef;
using GlobalDefine;

namespace Game
{
	/// <summary>
	/// 游戏的数据管理器
	/// </summary>
	public class GameDateMgr
	{
		/// <summary>
		/// 本地玩家的信息
		/// </summary>
		public PlayerInfo LocalPlayerInfo;

		/// <summary>
		/// 敌方玩家的信息
		/// </summary>
		public PlayerInfo EnemyPlayerInfo;

		/// <summary>
		/// 本地ID用于区分是谁
		/// </summary>
		public long LocalmID;
		/// <summary>
		/// 敌人的ID
		/// </summary>
		public long enemymID;

		//这个是文本版本所特有的
		/// <summary>
		/// LocalPlayer的随从对象编号起始(也作为局部卡牌)
		/// </summary>
		public int CardDynamicID = 100;

		/// <summary>
		/// 房间ID
		/// </summary>
		public int RoomID;
		/// <summary>
		/// 移动变化数值
		/// </summary>
		public int ChangeScroe;
		public long mCurAccoutID;

		public int playerScore = -1;

		/// <summary>
		/// Builds one runtime card by copying stats and trigger data from the config table that
		/// matches mCardType, keyed by mProtoID; mID becomes the instance ID. mAccountID is used
		/// only to choose the hero slot and to pick which player's library supplies a potion's use
		/// count. Lists taken from config are rebuilt element by element, so later edits to a
		/// card's mTriggerNum or carrySkills leave the config record unchanged. The Pet case sets
		/// nothing beyond ID, proto ID and type.
		/// </summary>
		public GameCardObj CardObj(long mAccountID, long mID,int mProtoID,int level,EGameObjType mCardType){
			GameCardObj mGameCardObj = new GameCardObj();
			mGameCardObj.mID = mID;
			mGameCardObj.mProtoID = mProtoID;
			mGameCardObj.mType = mCardType;
			switch (mCardType) {
			case EGameObjType.Hero:
				// Heroes take health from the per-level table: with level 3, mHp and mInitHp both
				// come from heroLevelDataMap[mProtoID].mHPDic[3]. Attack is fixed at 0.
				HeroConfigData mHeroData = StaticDataMgr.mInstance.heroConfigDataMap[mProtoID];
				mGameCardObj.mInitHp = StaticDataMgr.mInstance.heroLevelDataMap[mGameCardObj.mProtoID].mHPDic[level];
				mGameCardObj.mHp = StaticDataMgr.mInstance.heroLevelDataMap[mGameCardObj.mProtoID].mHPDic[level];;
				// Slot 8 marks the local hero and slot 9 the enemy hero. The check uses LocalmID
				// and enemymID, so InitPlayerInfo assigns those before calling here. If the
				// account matches neither, mSlotIdx keeps its default of 11.
				if(mAccountID == LocalmID){
					mGameCardObj.mSlotIdx = 8;
				}
				else if(mAccountID == enemymID){
					mGameCardObj.mSlotIdx = 9;
				}
				// Heroes get empty skill and buff lists; no trigger or placement fields are set
				// for them.
				mGameCardObj.mCarryBuffs = new List<CarryBuff>();
				mGameCardObj.mInitAtk = 0;
				mGameCardObj.mAtk = 0;
				mGameCardObj.carrySkills = new List<CarrySkill>();
				mGameCardObj.mCarryBuffs = new List<CarryBuff>();
				break;
			case EGameObjType.Neutra:
				// Neutral cards read the shared card table, and mExpendmagic holds the play cost
				// from that record.
				CardConfigData mNeutraConfigDate = StaticDataMgr.mInstance.cardConfigDataMa[mProtoID];
				mGameCardObj.mInitAtk = mNeutraConfigDate.mAttack;
				mGameCardObj.mAtk = mNeutraConfigDate.mAttack;
				mGameCardObj.mHp = mNeutraConfigDate.mHp;
				mGameCardObj.mInitHp = mNeutraConfigDate.mHp;
				mGameCardObj.mExpendmagic =  mNeutraConfigDate.mCost;
				mGameCardObj.mTriggerTime = mNeutraConfigDate.mTriggerTime;
				mGameCardObj.mPlaceCardTarget = mNeutraConfigDate.mPlaceCardTarget;
				mGameCardObj.mPlaceCardType = mNeutraConfigDate.mPlaceCardType;
				mGameCardObj.mPlaceCardNeedNum = mNeutraConfigDate.mPlaceCardNeedNum;
				mGameCardObj.mTriggerNum = new List<int>();
				mGameCardObj.mSkillTrigger = mNeutraConfigDate.mSkillTrigger;
				for(int i=0;i<mNeutraConfigDate.mTriggerNum.Count;i++){
					mGameCardObj.mTriggerNum.Add(mNeutraConfigDate.mTriggerNum[i]);
				}
				mGameCardObj.carrySkills = new List<CarrySkill>();
				// Zero entries in the trigger skill list are skipped, so a config list of [5, 0]
				// yields exactly one CarrySkill.
				for(int i=0;i<mNeutraConfigDate.mTriggerSkillID.Count;i++){
					if(mNeutraConfigDate.mTriggerSkillID[i]!=0)
						mGameCardObj.carrySkills.Add(carrySkill(mNeutraConfigDate.mTriggerSkillID[i]));
				}
				// A card that targets the other side and needs no card to be played onto is
				// flagged as a spy; the soldier case below applies the same rule.
				if(mGameCardObj.mPlaceCardTarget == PlaceCardTarget.PT_Other 
				   && mGameCardObj.mPlaceCardType == PlaceCardTargetType.PC_NoCard)
				{
					mGameCardObj.isSpy = true;
				}

				mGameCardObj.mCarryBuffs = new List<CarryBuff>();
				break;
			case EGameObjType.Potion:
				DrugConfigData mPotionConfigDate = StaticDataMgr.mInstance.drugConfigDataMap[mProtoID];
				// Potions and skill cards use slot 11 and always trigger on placement, whatever
				// the config says.
				mGameCardObj.mSlotIdx = 11;
				// The potion's cost field is not read from config. It is the remaining use count
				// stored on the owner's library entry with the same mID, found by comparing
				// against the PlayerInfo account IDs, so both PlayerInfo objects must already
				// exist. If no entry matches the mID, mExpendmagic stays 0.
				List<LibCardObj> list = null;
				if(mAccountID == LocalPlayerInfo.mAccountID){
					list = LocalPlayerInfo.mOtherCardLib;
				}else if(mAccountID == EnemyPlayerInfo.mAccountID){
					list = EnemyPlayerInfo.mOtherCardLib;
				}
				foreach(var obj in list){
					if(obj.mID == mID){
						mGameCardObj.mExpendmagic = obj.mDrugCanUseNum;
						break;
					}
				}
				mGameCardObj.mTriggerTime = ESkillTriggerTime.ST_Place;
				mGameCardObj.mPlaceCardTarget = mPotionConfigDate.mPlaceCardTarget;
				mGameCardObj.mPlaceCardType = mPotionConfigDate.mPlaceCardType;
				mGameCardObj.mPlaceCardNeedNum = mPotionConfigDate.mPlaceCardNeedNum;
				mGameCardObj.mSkillTrigger = mPotionConfigDate.mSkillTrigger;
				mGameCardObj.mTriggerNum = new List<int>();
				for(int i=0;i<mPotionConfigDate.mTriggerNum.Count;i++){
					mGameCardObj.mTriggerNum.Add(mPotionConfigDate.mTriggerNum[i]);
				}
				mGameCardObj.carrySkills = new List<CarrySkill>();
				for(int i=0;i<mPotionConfigDate.mTriggerSkillID.Count;i++){
					if(mPotionConfigDate.mTriggerSkillID[i]!=0)
						mGameCardObj.carrySkills.Add(carrySkill(mPotionConfigDate.mTriggerSkillID[i]));
				}
				mGameCardObj.mCarryBuffs = new List<CarryBuff>();
				break;
			case EGameObjType.Skill:
				SkillCardData mSkillCardDate = StaticDataMgr.mInstance.skillCardDataMap[mProtoID];
				// Skill cards take their cost from the skill card table; their trigger skills are
				// built the same way as for potions.
				mGameCardObj.mExpendmagic =  mSkillCardDate.mCost;
				mGameCardObj.mSlotIdx = 11;
				mGameCardObj.mCarryBuffs = new List<CarryBuff>();
				mGameCardObj.mTriggerTime = ESkillTriggerTime.ST_Place;
				mGameCardObj.mPlaceCardTarget = mSkillCardDate.mPlaceCardTarget;
				mGameCardObj.mPlaceCardType = mSkillCardDate.mPlaceCardType;
				mGameCardObj.mPlaceCardNeedNum = mSkillCardDate.mPlaceCardNeedNum;
				mGameCardObj.mSkillTrigger = mSkillCardDate.mSkillTrigger;
				mGameCardObj.mTriggerNum = new List<int>();
				for(int i=0;i<mSkillCardDate.mTriggerNum.Count;i++){
					mGameCardObj.mTriggerNum.Add(mSkillCardDate.mTriggerNum[i]);
				}
				mGameCardObj.carrySkills = new List<CarrySkill>();
				mGameCardObj.mCarryBuffs = new List<CarryBuff>();
				for(int i=0;i<mSkillCardDate.mTriggerSkillID.Count;i++){
					if(mSkillCardDate.mTriggerSkillID[i]!=0)
						mGameCardObj.carrySkills.Add(carrySkill(mSkillCardDate.mTriggerSkillID[i]));
				}
				break;
			case EGameObjType.Soldier:
				CardConfigData mSoldierConfigDate = StaticDataMgr.mInstance.cardConfigDataMa[mProtoID];
				// A soldier whose config has no hooked hero (mHookHeroID of 0) is recorded as
				// Neutra, so a card requested as Soldier can come back with the other type. Its
				// stats are still read from the same card table.
				if (mSoldierConfigDate.mHookHeroID == 0) {
					mGameCardObj.mType = EGameObjType.Neutra;
				}
				mGameCardObj.mInitAtk = mSoldierConfigDate.mAttack;
				mGameCardObj.mAtk = mSoldierConfigDate.mAttack;
				mGameCardObj.mHp = mSoldierConfigDate.mHp;
				mGameCardObj.mInitHp = mSoldierConfigDate.mHp;
				mGameCardObj.mExpendmagic = mSoldierConfigDate.mCost;
				mGameCardObj.mTriggerTime = mSoldierConfigDate.mTriggerTime;
				mGameCardObj.mPlaceCardTarget = mSoldierConfigDate.mPlaceCardTarget;
				mGameCardObj.mPlaceCardType = mSoldierConfigDate.mPlaceCardType;
				mGameCardObj.mPlaceCardNeedNum = mSoldierConfigDate.mPlaceCardNeedNum;
				mGameCardObj.mSkillTrigger = mSoldierConfigDate.mSkillTrigger;
				mGameCardObj.mTriggerNum = new List<int>();
				for(int i=0;i<mSoldierConfigDate.mTriggerNum.Count;i++){
					mGameCardObj.mTriggerNum.Add(mSoldierConfigDate.mTriggerNum[i]);
				}
				mGameCardObj.carrySkills = new List<CarrySkill>();
				for(int i=0;i<mSoldierConfigDate.mTriggerSkillID.Count;i++){
					if(mSoldierConfigDate.mTriggerSkillID[i]!=0)
						mGameCardObj.carrySkills.Add(carrySkill(mSoldierConfigDate.mTriggerSkillID[i]));
				}
				
				if(mGameCardObj.mPlaceCardTarget == PlaceCardTarget.PT_Other 
				   && mGameCardObj.mPlaceCardType == PlaceCardTargetType.PC_NoCard)
				{
					mGameCardObj.isSpy = true;
				}

				mGameCardObj.mCarryBuffs = new List<CarryBuff>();
				break;
			case EGameObjType.Pet:
				break;
			}
			return mGameCardObj;
		}
        /// <summary>
        /// Replaces LocalPlayerInfo and EnemyPlayerInfo with new objects built from the source for
        /// gametype. Call it only after the matching server data is stored in ServerDataHandler,
        /// or, in the text mode, after Control's card lists are filled, because each case reads
        /// that data directly. Each hero is also added to its owner's mDeskCards in every mode
        /// except instant PvP.
        /// </summary>
        public void InitPlayerInfo(EGameType gametype)
		{
			switch (gametype) {
			case EGameType.GameType_Pve:
			{
				// The stage notice's card dictionaries map a card instance ID to a config ID; each
				// pair becomes a LibCardObj at level 1.
				CDStageInfo mMsgPVEDataNotice = ServerDataHandler.instance.stageDataNotice.mCDStageInfo;
				LocalPlayerInfo = new PlayerInfo();
				LocalPlayerInfo.mAccountID = mMsgPVEDataNotice.mAccountID;
				GameTool.Log("===================" + LocalPlayerInfo.mAccountID + "===================");
				GameTool.Log("===================" + mMsgPVEDataNotice.mHeroID + "===================");
				LocalmID = mMsgPVEDataNotice.mAccountID;
				LocalPlayerInfo.mLevel = mMsgPVEDataNotice.mHeroLevel;
				// LocalmID is set just above, so CardObj puts this hero in slot 8.
				LocalPlayerInfo.mHeroInfo = CardObj(LocalPlayerInfo.mAccountID, mMsgPVEDataNotice.mHeroID, mMsgPVEDataNotice.mHeroProtoID, mMsgPVEDataNotice.mHeroLevel, EGameObjType.Hero);
				LocalPlayerInfo.mDeskCards.Add(LocalPlayerInfo.mHeroInfo);
				// resultCard gathers both sides' library entries in this order: local soldiers,
				// skills, potions and elite cards, then the same four groups for the enemy.
				List<LibCardObj> resultCard = new List<LibCardObj>(); 
				foreach (long mID in mMsgPVEDataNotice.mCardList.Keys) {
					LibCardObj mLibCardObj = new LibCardObj(mID, mMsgPVEDataNotice.mCardList[mID],EGameObjType.Soldier,1);
					LocalPlayerInfo.mSoldierCardLib.Add(mLibCardObj);
					resultCard.Add(mLibCardObj);
				}
				GameTool.Log(LocalPlayerInfo.mSoldierCardLib.Count);
				// This check runs before elite cards are added, so a deck made only of elite cards
				// still logs the error.
				if(LocalPlayerInfo.mSoldierCardLib.Count == 0)
				{
					GameTool.LogError("没有卡");
				}
				foreach (long mID in mMsgPVEDataNotice.mSkillList.Keys) {
					LibCardObj mLibCardObj = new LibCardObj(mID, mMsgPVEDataNotice.mSkillList[mID],EGameObjType.Skill,1);
					LocalPlayerInfo.mOtherCardLib.Add(mLibCardObj);
					resultCard.Add(mLibCardObj);
				}
				foreach (long mID in mMsgPVEDataNotice.mPotionList.Keys) {
					LibCardObj mLibCardObj = new LibCardObj(mID, mMsgPVEDataNotice.mPotionList[mID],EGameObjType.Potion,1);
					GameTool.Log(mMsgPVEDataNotice.mPotionList[mID]);
					// A potion's use count starts at the drug config's mUsageCount; CardObj later
					// reads it from here as the card cost.
					mLibCardObj.mDrugCanUseNum = StaticDataMgr.mInstance.drugConfigDataMap[mMsgPVEDataNotice.mPotionList[mID]].mUsageCount;
					LocalPlayerInfo.mOtherCardLib.Add(mLibCardObj);
					resultCard.Add(mLibCardObj);
				}
				// Elite cards go into the soldier library but are typed Neutra.
				foreach (long mID in mMsgPVEDataNotice.mEliteCardList.Keys) {
					LibCardObj mLibCardObj = new LibCardObj(mID, mMsgPVEDataNotice.mEliteCardList[mID],EGameObjType.Neutra,1);
					LocalPlayerInfo.mSoldierCardLib.Add(mLibCardObj);
					resultCard.Add(mLibCardObj);
				}
				GameTool.Log ("local player`information already complete");
				GameTool.Log ("Assignment information for enemy player");
				EnemyPlayerInfo = new PlayerInfo();
				EnemyPlayerInfo.mAccountID = mMsgPVEDataNotice.mEnemyAccountID;
				enemymID = mMsgPVEDataNotice.mEnemyAccountID;
				EnemyPlayerInfo.mLevel = mMsgPVEDataNotice.mEnemyHeroLevel;
				EnemyPlayerInfo.mHeroInfo = CardObj(EnemyPlayerInfo.mAccountID,mMsgPVEDataNotice.mEnemyHeroID,mMsgPVEDataNotice.mEnemyHeroProtoID,mMsgPVEDataNotice.mEnemyHeroLevel,EGameObjType.Hero);
				EnemyPlayerInfo.mDeskCards.Add(EnemyPlayerInfo.mHeroInfo);
				foreach (long mID in mMsgPVEDataNotice.mEnemyCardList.Keys) {
					LibCardObj mLibCardObj = new LibCardObj(mID, mMsgPVEDataNotice.mEnemyCardList[mID],EGameObjType.Soldier,1);
					EnemyPlayerInfo.mSoldierCardLib.Add(mLibCardObj);
					resultCard.Add(mLibCardObj);
				}
				foreach (long mID in mMsgPVEDataNotice.mEnemySkillList.Keys) {
					LibCardObj mLibCardObj = new LibCardObj(mID, mMsgPVEDataNotice.mEnemySkillList[mID],EGameObjType.Skill,1);
					EnemyPlayerInfo.mOtherCardLib.Add(mLibCardObj);
					resultCard.Add(mLibCardObj);
				}
				foreach (long mID in mMsgPVEDataNotice.mEnemyPotionList.Keys) {
					LibCardObj mLibCardObj = new LibCardObj(mID, mMsgPVEDataNotice.mEnemyPotionList[mID],EGameObjType.Potion,1);
					mLibCardObj.mDrugCanUseNum = StaticDataMgr.mInstance.drugConfigDataMap[mMsgPVEDataNotice.mEnemyPotionList[mID]].mUsageCount;
					EnemyPlayerInfo.mOtherCardLib.Add(mLibCardObj);
					resultCard.Add(mLibCardObj);
				}
				foreach (long mID in mMsgPVEDataNotice.mEnemyEliteCardList.Keys) {
					LibCardObj mLibCardObj = new LibCardObj(mID, mMsgPVEDataNotice.mEnemyEliteCardList[mID],EGameObjType.Neutra,1);
					EnemyPlayerInfo.mSoldierCardLib.Add(mLibCardObj);
					resultCard.Add(mLibCardObj);
				}
				// The combined list for both players is handed to GameCardMgr together with the
				// GameDateMgr reached through GameLogic.mInstance.netInterface.
				GameCardMgr.mInstance.CreateCard(GameLogic.mInstance.netInterface.gameDateMgr,resultCard);
				GameTool.Log ("enemy player`information already complete");
				break;
			}
			case EGameType.GameType_Pvp:
			{
				// Both players come from one PVP notice: mMyPVPInfo is the local side and
				// mPlayerPVPInfo the enemy.
				MsgPVPDataNotice mMsgPVPDataNotice = ServerDataHandler.instance.PVPDateNotice;
				CDPVPPlayerInfo mCDPVPPlayerInfo = mMsgPVPDataNotice.mMyPVPInfo;
				//1.获取本地玩家的信息
				LocalPlayerInfo = new PlayerInfo();
				LocalPlayerInfo.mAccountID = mCDPVPPlayerInfo.mAccountID;
				LocalmID = mCDPVPPlayerInfo.mAccountID;
				LocalPlayerInfo.mLevel = mCDPVPPlayerInfo.mHeroLevel;
				LocalPlayerInfo.mHeroInfo = CardObj(LocalPlayerInfo.mAccountID, mCDPVPPlayerInfo.mHeroID, mCDPVPPlayerInfo.mHeroProtoID, mCDPVPPlayerInfo.mHeroLevel, EGameObjType.Hero);
				LocalPlayerInfo.mDeskCards.Add(LocalPlayerInfo.mHeroInfo);
				List<LibCardObj> resultCard = new List<LibCardObj>();
				foreach (long mID in mCDPVPPlayerInfo.mCardList.Keys) {
					LibCardObj mLibCardObj = new LibCardObj(mID, mCDPVPPlayerInfo.mCardList[mID],EGameObjType.Soldier,1);
					LocalPlayerInfo.mSoldierCardLib.Add(mLibCardObj);
					resultCard.Add(mLibCardObj);
				}
				foreach (long mID in mCDPVPPlayerInfo.mSkillList.Keys) {
					LibCardObj mLibCardObj = new LibCardObj(mID, mCDPVPPlayerInfo.mSkillList[mID],EGameObjType.Skill,1);
					LocalPlayerInfo.mOtherCardLib.Add(mLibCardObj);
					resultCard.Add(mLibCardObj);
				}
				foreach (long mID in mCDPVPPlayerInfo.mPotionList.Keys) {
					LibCardObj mLibCardObj = new LibCardObj(mID, mCDPVPPlayerInfo.mPotionList[mID],EGameObjType.Potion,1);
					GameTool.Log(mCDPVPPlayerInfo.mPotionList[mID]);
					mLibCardObj.mDrugCanUseNum = StaticDataMgr.mInstance.drugConfigDataMap[mCDPVPPlayerInfo.mPotionList[mID]].mUsageCount;
					LocalPlayerInfo.mOtherCardLib.Add(mLibCardObj);
					resultCard.Add(mLibCardObj);
				}
				foreach (long mID in mCDPVPPlayerInfo.mEliteCardList.Keys) {
					LibCardObj mLibCardObj = new LibCardObj(mID, mCDPVPPlayerInfo.mEliteCardList[mID],EGameObjType.Neutra,1);
					LocalPlayerInfo.mSoldierCardLib.Add(mLibCardObj);
					resultCard.Add(mLibCardObj);
				}
				GameTool.Log ("local player`information already complete");
				GameTool.Log ("Assignment information for enemy player");
				#region 获取敌方玩家的信息
				// The same local variable is reused for the enemy record, so after this line it no
				// longer refers to the local player's data.
				mCDPVPPlayerInfo = mMsgPVPDataNotice.mPlayerPVPInfo;
				EnemyPlayerInfo = new PlayerInfo();
				EnemyPlayerInfo.mAccountID = mCDPVPPlayerInfo.mAccountID;
				enemymID = mCDPVPPlayerInfo.mAccountID;
				EnemyPlayerInfo.mLevel = mCDPVPPlayerInfo.mHeroLevel;
				EnemyPlayerInfo.mHeroInfo = new GameCardObj ();
				EnemyPlayerInfo.mHeroInfo = CardObj(EnemyPlayerInfo.mAccountID,mCDPVPPlayerInfo.mHeroID,mCDPVPPlayerInfo.mHeroProtoID,mCDPVPPlayerInfo.mHeroLevel,EGameObjType.Hero);
				EnemyPlayerInfo.mDeskCards.Add(EnemyPlayerInfo.mHeroInfo);
				foreach (long mID in mCDPVPPlayerInfo.mCardList.Keys) {
					LibCardObj mLibCardObj = new LibCardObj(mID, mCDPVPPlayerInfo.mCardList[mID],EGameObjType.Soldier,1);
					EnemyPlayerInfo.mSoldierCardLib.Add(mLibCardObj);
					resultCard.Add(mLibCardObj);
				}
				foreach (long mID in mCDPVPPlayerInfo.mSkillList.Keys) {
					LibCardObj mLibCardObj = new LibCardObj(mID, mCDPVPPlayerInfo.mSkillList[mID],EGameObjType.Skill,1);
					EnemyPlayerInfo.mOtherCardLib.Add(mLibCardObj);
					resultCard.Add(mLibCardObj);
				}
				foreach (long mID in mCDPVPPlayerInfo.mPotionList.Keys) {
					LibCardObj mLibCardObj = new LibCardObj(mID, mCDPVPPlayerInfo.mPotionList[mID],EGameObjType.Potion,1);
					GameTool.Log(mCDPVPPlayerInfo.mPotionList[mID]);
					mLibCardObj.mDrugCanUseNum = StaticDataMgr.mInstance.drugConfigDataMap[mCDPVPPlayerInfo.mPotionList[mID]].mUsageCount;
					EnemyPlayerInfo.mOtherCardLib.Add(mLibCardObj);
					resultCard.Add(mLibCardObj);
				}
				foreach (long mID in mCDPVPPlayerInfo.mEliteCardList.Keys) {
					LibCardObj mLibCardObj = new LibCardObj(mID, mCDPVPPlayerInfo.mEliteCardList[mID],EGameObjType.Neutra,1);
					EnemyPlayerInfo.mSoldierCardLib.Add(mLibCardObj);
					resultCard.Add(mLibCardObj);
				}
				GameCardMgr.mInstance.CreateCard(GameLogic.mInstance.netInterface.gameDateMgr,resultCard);
				#endregion
				break;
			}
			case EGameType.GameType_Text:
			{
				// Test mode uses fixed account IDs 10 and 20, the same hero config ID for both
				// sides, and level 1. Instance IDs come from CardDynamicID rather than from a
				// server.
				LocalPlayerInfo = new PlayerInfo();
				LocalPlayerInfo.mAccountID = 10;
				LocalmID = 10;
				// CardDynamicID is not reset here, so repeated calls keep counting. Starting from
				// 100, the hero gets 101. Each library card then pre-increments for its own ID and
				// increments once more, so the first soldier gets 102 and leaves the counter at
				// 103, the next gets 104, and so on.
				LocalPlayerInfo.mHeroInfo = CardObj(LocalPlayerInfo.mAccountID, ++CardDynamicID,300002,1,EGameObjType.Hero);
				LocalPlayerInfo.mDeskCards.Add(LocalPlayerInfo.mHeroInfo);

				LocalPlayerInfo.mSoldierCardLib = new List<LibCardObj>();
				LocalPlayerInfo.mOtherCardLib = new List<LibCardObj>();
				List<LibCardObj> resultCard = new List<LibCardObj>();

				foreach (int Id in Control.mInstance.LocalSoliderCard) {
					CardConfigData card = StaticDataMgr.mInstance.cardConfigDataMa[Id];
					// Control lists config IDs. A card with a hooked hero becomes a Soldier entry
					// and any other card becomes a Neutra entry, both in the soldier library.
					if (card.mHookHeroID > 0) {
						LibCardObj temp = new LibCardObj(++CardDynamicID, card.mID,EGameObjType.Soldier,1);
						++CardDynamicID;
						LocalPlayerInfo.mSoldierCardLib.Add(temp);
						resultCard.Add(temp);
					} else {
						LibCardObj temp = new LibCardObj(++CardDynamicID, card.mID,EGameObjType.Neutra,1);
						++CardDynamicID;
						LocalPlayerInfo.mSoldierCardLib.Add(temp);
						resultCard.Add(temp);

					}

				}
				foreach (int Id in Control.mInstance.LocalSkillCard) {
                    SkillCardData card = StaticDataMgr.mInstance.skillCardDataMap[Id];
					LibCardObj temp = new LibCardObj(++CardDynamicID, card.mID,EGameObjType.Skill,1);
					++CardDynamicID;
					LocalPlayerInfo.mOtherCardLib.Add(temp);
					resultCard.Add(temp);
				}
				foreach (int Id in Control.mInstance.LocalDrugCard) {
                    DrugConfigData card = StaticDataMgr.mInstance.drugConfigDataMap[Id];
					// This entry uses the postfix form, so the current counter value becomes the
					// ID and the counter still advances by two in total. If the counter stood at
					// 103, the potion gets 103 and the counter ends at 105.
					LibCardObj temp = new LibCardObj(CardDynamicID++, card.mID,EGameObjType.Potion,1);
					temp.mDrugCanUseNum = StaticDataMgr.mInstance.drugConfigDataMap[Id].mUsageCount;
					++CardDynamicID;
					LocalPlayerInfo.mOtherCardLib.Add(temp);
					resultCard.Add(temp);
				}

				GameTool.Log ("local player`information already complete");
				GameTool.Log ("Assignment information for enemy player");
				EnemyPlayerInfo = new PlayerInfo();
				EnemyPlayerInfo.mAccountID = 20;
				enemymID = 20;
				// The enemy hero takes the next counter value, which continues after the local
				// cards.
				EnemyPlayerInfo.mHeroInfo = CardObj(EnemyPlayerInfo.mAccountID, ++CardDynamicID,300002,1,EGameObjType.Hero);
				EnemyPlayerInfo.mDeskCards.Add(EnemyPlayerInfo.mHeroInfo);
				EnemyPlayerInfo.mSoldierCardLib = new List<LibCardObj>();
				EnemyPlayerInfo.mOtherCardLib = new List<LibCardObj>();
				foreach (int Id in Control.mInstance.EnemySoliderCard) {
					CardConfigData card = StaticDataMgr.mInstance.cardConfigDataMa[Id];
					if (card.mHookHeroID > 0) {
						LibCardObj temp = new LibCardObj(++CardDynamicID, card.mID,EGameObjType.Soldier,1);
						++CardDynamicID;
						EnemyPlayerInfo.mSoldierCardLib.Add(temp);
						resultCard.Add(temp);
					} else {
						LibCardObj temp = new LibCardObj(++CardDynamicID, card.mID,EGameObjType.Neutra,1);
						++CardDynamicID;
						EnemyPlayerInfo.mSoldierCardLib.Add(temp);
						resultCard.Add(temp);
					}

				}
				foreach (int Id in Control.mInstance.EnemySkillCard) {
					SkillCardData card = StaticDataMgr.mInstance.skillCardDataMap[Id];
					LibCardObj temp = new LibCardObj(++CardDynamicID, card.mID,EGameObjType.Skill,1);
					++CardDynamicID;
					EnemyPlayerInfo.mOtherCardLib.Add(temp);
					resultCard.Add(temp);
				}
				foreach (int Id in Control.mInstance.EnemyDrugCard) {
					DrugConfigData card = StaticDataMgr.mInstance.drugConfigDataMap[Id];
					LibCardObj temp = new LibCardObj(++CardDynamicID, card.mID,EGameObjType.Potion,1);
					temp.mDrugCanUseNum = StaticDataMgr.mInstance.drugConfigDataMap[Id].mUsageCount;
					++CardDynamicID;
					EnemyPlayerInfo.mOtherCardLib.Add(temp);
					resultCard.Add(temp);
				}
				GameCardMgr.mInstance.CreateCard(GameLogic.mInstance.netInterface.gameDateMgr,resultCard);
				GameTool.Log ("enemy player`information already complete");
				break;
			}
			case EGameType.GameType_InstantPvP:
			{
				// Instant PvP reads the room response: mCurAccountID identifies the local account,
				// and each entry of mServerPlayerResponse becomes one side.
				MsgEnterRTPVPGameRoomResponse RTPVPResponse = ServerDataHandler.instance.EnterRTPVPGameRoomResponse;
				LocalmID = RTPVPResponse.mCurAccountID;
				GameTool.Log ("-----本人的账号是  "+LocalmID);
				RoomID = RTPVPResponse.mGameRoomID;
				for (int index = 0; index < RTPVPResponse.mServerPlayerResponse.Length; index++) {
					ServerPlayerResponse playerResponse = RTPVPResponse.mServerPlayerResponse[index];
					// Every entry whose account differs from LocalmID goes to the enemy side. With
					// more than one such entry, each replaces EnemyPlayerInfo and the last one
					// remains. Only heroes are created here: no libraries are filled, nothing is
					// added to mDeskCards, and CreateCard is not called.
					if (playerResponse.mAccoutID == LocalmID) {
						LocalPlayerInfo = new PlayerInfo();
						LocalPlayerInfo.mAccountID = playerResponse.mAccoutID;
						LocalPlayerInfo.mLevel = playerResponse.mHeroLevel;
						GameTool.Log("自己的英雄卡牌ID是"+playerResponse.mHeroID);
						// LocalmID is set before the loop, so this hero lands in slot 8. enemymID
						// is assigned just before the enemy hero is built, which gives that hero
						// slot 9.
						LocalPlayerInfo.mHeroInfo = CardObj(LocalPlayerInfo.mAccountID,playerResponse.mHeroID,playerResponse.mHeroProtoID,playerResponse.mHeroLevel,EGameObjType.Hero);
						GameTool.Log ("local player`information already complete");
						GameTool.Log ("Assignment information for enemy player");
					} else {
						enemymID = playerResponse.mAccoutID;
						EnemyPlayerInfo = new PlayerInfo();
						EnemyPlayerInfo.mAccountID = playerResponse.mAccoutID;
						EnemyPlayerInfo.mLevel = playerResponse.mHeroLevel;
						GameTool.Log("敌人英雄卡牌ID是"+playerResponse.mHeroID);
						EnemyPlayerInfo.mHeroInfo = CardObj(EnemyPlayerInfo.mAccountID,playerResponse.mHeroID,playerResponse.mHeroProtoID,playerResponse.mHeroLevel,EGameObjType.Hero);
						GameTool.Log ("enemy player`information already complete");
					}
				}
				break;
			}
			}
		}

		/// <summary>
		/// 技能卡牌的文本解析
		/// </summary>
		public CarrySkill carrySkill(int mSkillID){
			// Builds a CarrySkill from the skill config for mSkillID, copying its target and type
			// and rebuilding the effect ID list. CardObj calls this for each nonzero trigger skill
			// ID on a card.
			CarrySkill mCarrySkill = new CarrySkill();
			SkillConfigData mSkillConfigDate = StaticDataMgr.mInstance.skillConfigDataMap[mSkillID];
			mCarrySkill.mSkillID = mSkillConfigDate.mID;
			mCarrySkill.mSkillTarget = mSkillConfigDate.mSkillTarget;
			mCarrySkill.mSkillType = mSkillConfigDate.mSkillType;
			mCarrySkill.mEffectId = new List<int>();
			for(int i=0;i<mSkillConfigDate.mSkillEffectID.Count;i++){
				mCarrySkill.mEffectId.Add(mSkillConfigDate.mSkillEffectID[i]);
			}
			return mCarrySkill;
		}
		

		/// <summary>
		/// 携带卡牌的文本化解析
		/// </summary>
		public CarryBuff carryBuff(int mBuffID)
		{
			// Creates a CarryBuff from the buff config entry for mBuffID, copying its duration,
			// trigger and effect fields and rebuilding the effect ID list. mBelongSkillID and
			// isCanBeTrigger are not set here and keep their CarryBuff defaults.
			CarryBuff mCarryBuff = new CarryBuff ();
			BuffConfigDate mBuffConfigDate = StaticDataMgr.mInstance.buffConfigDataMap[mBuffID];
			mCarryBuff.mBuffID = mBuffConfigDate.mID;
			mCarryBuff.mContinuetype = mBuffConfigDate.mContinuetype;
			mCarryBuff.mTrigetNum = mBuffConfigDate.mTrigetNum;
			mCarryBuff.mContinueRound = mBuffConfigDate.mContinueRound;
			mCarryBuff.mBuffTarget = mBuffConfigDate.mBuffTarget;
			mCarryBuff.mBuffEffect = mBuffConfigDate.mBuffEffect;
			mCarryBuff.mBuffEffectNum = mBuffConfigDate.mBuffEffectNum;
			mCarryBuff.mEffectTargetType = mBuffConfigDate.mEffectTargetType;
			mCarryBuff.mEffectID = new List<int>();
			for(int i=0;i<mBuffConfigDate.mBuffEffectIDs.Count;i++){
				mCarryBuff.mEffectID.Add(mBuffConfigDate.mBuffEffectIDs[i]);
			}
			mCarryBuff.mTriggertime = mBuffConfigDate.mTriggerTime;
			mCarryBuff.mCovercout = mBuffConfigDate.mCoverCount;

            mCarryBuff.mTriggerID = mBuffConfigDate.mTriggerID;
            mCarryBuff.mTriggerNum = mBuffConfigDate.mTriggerNum;
			mCarryBuff.mBuffTrigetTurn = mBuffConfigDate.mBuffTrigetTurn;
            return mCarryBuff;
		}


		/// <summary>
		/// 技能动作的文本解析
		/// </summary>
		public SkillAndBuffEffect SabEffect(int meffectID)
		{
			// Converts a skill effect config entry into a SkillAndBuffEffect, copying its fields
			// and summon ID list into the new object.
			SkillAndBuffEffect mSkillAndBuffEffect = new SkillAndBuffEffect();
			// An ID of 0 is only logged; the lookup below still runs with it.
			if (meffectID == 0) 
			{
				Debug.LogError("技能效果怎么可能等于0");
			}
			SkillEffectConfigData mSkillEffectConfigData = StaticDataMgr.mInstance.SkillEffectConfigDataMap[meffectID];
			mSkillAndBuffEffect.mEffectId = mSkillEffectConfigData.mID;
			mSkillAndBuffEffect.mUseType = mSkillEffectConfigData.mUseType;
			mSkillAndBuffEffect.mSkillTarget = mSkillEffectConfigData.mSkillTarget;
			mSkillAndBuffEffect.mskillType = mSkillEffectConfigData.mskillType;
			mSkillAndBuffEffect.mSkillTargetNum = mSkillEffectConfigData.mSkillTargetNum;
			mSkillAndBuffEffect.mSkillEffect = mSkillEffectConfigData.mSkillEffect;
			mSkillAndBuffEffect.mSkillEffectNum = mSkillEffectConfigData.mSkillEffectNum;
			mSkillAndBuffEffect.mCarryBuffID = mSkillEffectConfigData.mCarryBuffID;
			mSkillAndBuffEffect.mSummonID = new List<int>();
			for(int i = 0; i < mSkillEffectConfigData.mSummonID.Count; i++)
			{
				mSkillAndBuffEffect.mSummonID.Add(mSkillEffectConfigData.mSummonID[i]);
			}
			mSkillAndBuffEffect.mSummonPos = mSkillEffectConfigData.mSummonpos;
			// mSpecialEffect is stored as a cast of the config value to SpecialEffect.
			mSkillAndBuffEffect.mSpecialEffect = (SpecialEffect)mSkillEffectConfigData.mSpecialEffect;
			mSkillAndBuffEffect.mControlCardNum = mSkillEffectConfigData.mControlCardNum;
			// Control card types are appended to the list that SkillAndBuffEffect creates in its
			// field initializer.
			for(int i = 0; i < mSkillEffectConfigData.mControlCardType.Count; i++)
			{
				mSkillAndBuffEffect.mControlCardType.Add(mSkillEffectConfigData.mControlCardType[i]);
			}
			return mSkillAndBuffEffect;
		}

	}
}
