// Stand-in game server: the hub's answers (skill learning, potion making and breaking down, hero updates, card upgrade materials).
using System;
using System.Collections.Generic;
using System.Linq;
using ClientNetMsg;
using ClientNetMsg.DataDef;
using GlobalDefine;

namespace GameServer
{
    public partial class Game
    {
        /// <summary>
        /// A Top request learns the branch's first skill (a proto id); Left/Right raise an owned
        /// skill (an item id) to the same branch's next quality of that side. The skill points are
        /// the target's price.
        /// </summary>
        void UpgradeSkill(Session s, Account acc, MsgSkillCardUpgradeOrDeblockingRequest m)
        {
            CDHero hero = acc.Hero(acc.Data.mCurHeroID);
            MsgSkillCardUpgradeOrDeblockingResponse r = new MsgSkillCardUpgradeOrDeblockingResponse { mResult = MsgSkillCardUpgradeOrDeblockingResponse.EResult.InvalidSkill };
            CDItemSkill owned = hero != null && hero.mSkillCardList.Contains(m.mSkillID) && acc.Items.ContainsKey(m.mSkillID) ? acc.Items[m.mSkillID] as CDItemSkill : null;
            Row from = owned != null ? Tables.Find("SkillCard", owned.mProtoID) : null;
            Row target = m.mBranch == MsgSkillCardUpgradeOrDeblockingRequest.EBranch.Top ? Tables.Find("SkillCard", (int)m.mSkillID)
                : from == null ? null : Tables.Get("SkillCard").FirstOrDefault(x => x.Int(2) == from.Int(2) && x.Int(10) == from.Int(10) && x.Int(11) == (int)m.mBranch && x.Int(8) == from.Int(8) + 1);
            bool learn = m.mBranch == MsgSkillCardUpgradeOrDeblockingRequest.EBranch.Top;
            if (hero == null || (learn ? target == null || target.Int(11) != 200 || target.Int(2) != hero.mProtoID || !hero.mSkillCardList.Contains(-1)
                || hero.mSkillCardList.Any(id => acc.Items.ContainsKey(id) && Tables.Find("SkillCard", acc.Items[id].mProtoID)?.Int(10) == target.Int(10)) : from == null))
            {
            }
            else if (target == null)
            {
                r.mResult = MsgSkillCardUpgradeOrDeblockingResponse.EResult.MaxLevelError;
            }
            else if (acc.Data.mSkillPoints < target.Int(14))
            {
                r.mResult = MsgSkillCardUpgradeOrDeblockingResponse.EResult.SkillPointsNotEnough;
            }
            else
            {
                acc.Data.mSkillPoints -= target.Int(14);
                if (learn)
                {
                    owned = acc.AddSkill(hero, target.Int(1), NextId);
                }
                owned.mProtoID = target.Int(1);
                SendItems(s, new List<CDItemBase> { owned }, EDataOpration.Add);
                r.mResult = learn ? MsgSkillCardUpgradeOrDeblockingResponse.EResult.DeblockingSuccess : MsgSkillCardUpgradeOrDeblockingResponse.EResult.UpgradeSuccess;
            }
            r.mHeroID = acc.Data.mCurHeroID;
            r.mHeroSkillPoints = acc.Data.mSkillPoints;
            if (hero != null)
            {
                r.mSkillCardList = (long[])hero.mSkillCardList.Clone();
            }
            s.Send(r);
        }

        /// <summary>
        /// Compound makes a potion from its recipe's materials (DrugConfig columns 17/18, 20/21,
        /// 23/24); Resolve breaks potions down, unequipping them, and gives the recipe's materials back.
        /// </summary>
        void Metallurgy(Session s, Account acc, MsgMetallurgyRequest m)
        {
            MsgMetallurgyResponse r = new MsgMetallurgyResponse { mResponseType = (MsgMetallurgyResponse.ERequestType)m.mRequestType, mResult = MsgMetallurgyResponse.EResult.OK };
            Row drug = Tables.Find("DrugConfig", m.mDrugProtoID);
            int count = Math.Max(1, m.mCount);
            List<int[]> recipe = drug == null ? new List<int[]>() : new[] { 17, 20, 23 }.Select(c => new[] { drug.Int(c), drug.Int(c + 1) * count }).Where(x => x[0] != 0 && x[1] > 0).ToList();
            List<CDItemPotion> potions = acc.Items.Values.OfType<CDItemPotion>().Where(p => p.mProtoID == m.mDrugProtoID).Take(count).ToList();
            if (drug == null)
            {
                r.mResult = MsgMetallurgyResponse.EResult.InvalidDurg;
            }
            else if (m.mRequestType == MsgMetallurgyRequest.ERequestType.Compound)
            {
                if (recipe.Any(x => MaterialCount(acc, x[0]) < x[1]))
                {
                    r.mResult = MsgMetallurgyResponse.EResult.MaterialNotEnough;
                }
                else
                {
                    recipe.ForEach(x => TakeMaterial(s, acc, x[0], x[1]));
                    Grant(acc, EShopItemType.Drug, m.mDrugProtoID, count);
                }
            }
            else if (potions.Count < count)
            {
                r.mResult = MsgMetallurgyResponse.EResult.DurgNotEnough;
            }
            else
            {
                foreach (CDHero hero in acc.Heroes)
                {
                    hero.mPotionList = hero.mPotionList.Select(id => potions.Any(p => p.mID == id) ? -1 : id).ToArray();
                    r.mHeroAndHeroPotionList.Add(hero.mID, (long[])hero.mPotionList.Clone());
                }
                potions.ForEach(p => acc.Items.Remove(p.mID));
                SendItems(s, potions.Cast<CDItemBase>().ToList(), EDataOpration.Remove);
                recipe.ForEach(x => Grant(acc, EShopItemType.Material, x[0], x[1]));
                recipe.ForEach(x => r.mMaterialChangeValue[x[0]] = x[1]);
            }
            s.Send(r);
        }

        void SendHeroUpdate(Session s, CDHero hero)
        {
            MsgHeroDataNotice n = new MsgHeroDataNotice();
            n.AddHeroDataAndOpr(hero, EDataOpration.Update);
            s.Send(n);
        }

        static int MaterialCount(Account acc, int protoId)
        {
            return acc.Items.Values.OfType<CDItemMaterial>().Where(x => x.mProtoID == protoId).Sum(x => x.mMaterialCount);
        }

        void TakeMaterial(Session s, Account acc, int protoId, int count)
        {
            CDItemMaterial material = acc.Items.Values.OfType<CDItemMaterial>().First(x => x.mProtoID == protoId);
            material.mMaterialCount -= count;
            material.mCount = material.mMaterialCount;
            SendItems(s, new List<CDItemBase> { material }, EDataOpration.Update);
        }

        /// <summary>
        /// GM commands for the hub: skill points, materials, elite cards, card packs, a skill card for the current hero and spare copies of a card.
        /// </summary>
        string HubCommand(string[] args, Account acc)
        {
            int amount, proto = args.Length > 2 ? Numbers(args[args.Length - 2]).FirstOrDefault() : 0;
            if (!int.TryParse(args[args.Length - 1], out amount))
            {
                return "unknown command: " + args[0];
            }
            switch (args[0])
            {
                case "points":
                    acc.Data.mSkillPoints += amount;
                    SendMember(acc, MsgAccountMemberUpdateNotice.EMember.mSkillPoints, acc.Data.mSkillPoints);
                    return acc.Data.mAccountName + ": skill points " + acc.Data.mSkillPoints;
                case "material":
                    Grant(acc, EShopItemType.Material, proto, amount);
                    return acc.Data.mAccountName + ": material " + proto + " x" + MaterialCount(acc, proto);
                case "skill":
                    CDHero hero = acc.Hero(acc.Data.mCurHeroID);
                    Row row = Tables.Find("SkillCard", amount);
                    if (hero == null || row == null || row.Int(2) != hero.mProtoID || !hero.mSkillCardList.Contains(-1))
                    {
                        return "no skill " + amount + " for the current hero";
                    }
                    CDItemSkill skill = acc.AddSkill(hero, amount, NextId);
                    if (acc.Online != null)
                    {
                        SendItems(acc.Online, new List<CDItemBase> { skill }, EDataOpration.Add);
                        SendHeroUpdate(acc.Online, hero);
                    }
                    return acc.Data.mAccountName + ": skill " + amount;
                case "elite":
                    Grant(acc, EShopItemType.Elite, proto, amount);
                    return acc.Data.mAccountName + ": elite " + proto + " x" + amount + ", new elites " + acc.Items.Values.OfType<CDItemCard>().Count(c => c.mIsNew && IsUniversal(c.mProtoID));
                case "pack":
                    int packs;
                    acc.Data.mShopCardPackage.TryGetValue((EShopItemType)proto, out packs);
                    acc.Data.mShopCardPackage[(EShopItemType)proto] = packs + amount;
                    if (acc.Online != null)
                    {
                        MsgAccountDataNotice account = new MsgAccountDataNotice();
                        account.FillWith(acc.Data);
                        acc.Online.Send(account);
                    }
                    return acc.Data.mAccountName + ": pack " + (EShopItemType)proto + " x" + (packs + amount);
                case "copies":
                    CDItemCard card = acc.Items.Values.OfType<CDItemCard>().FirstOrDefault(x => x.mProtoID == proto);
                    if (card == null)
                    {
                        return "no card " + proto;
                    }
                    card.mMaterialCardCount += amount;
                    if (acc.Online != null)
                    {
                        SendItems(acc.Online, new List<CDItemBase> { card }, EDataOpration.Update);
                    }
                    return acc.Data.mAccountName + ": card " + proto + " copies " + card.mMaterialCardCount;
            }
            return "unknown command: " + args[0];
        }
    }
}
