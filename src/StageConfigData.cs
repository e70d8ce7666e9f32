/*
 * Describes one stage: its chapter, sort position, unlock level and enemy hero. For both an easy
 * and a hard mode it also holds the enemy hero level, card lists, reward, and coin, diamond and
 * experience values. Rows come from text columns via OnSetValue or from binary via ReadFromStream,
 * and WriteToStream writes the same fields in the order the reader expects. The display name is
 * resolved from name_s_id through StrMgr on each read of Name.
 */
using System;
using System.IO;
public class StageConfigData : BaseDataObject
{

    String mName = String.Empty;
    /// <summary>
    /// new int() is simply 0; the same holds for every int field initialized this way.
    /// </summary>
    public int mChapterID = new int();
    public int mSortIndex = new int();
    public int unlockLevel = new int();
    public String enemyHero = String.Empty; 
    public String enemyHeroIcon = String.Empty;
    public int easyHeroLevel = new int();
    /// <summary>
    /// Card lists are kept as the raw cell text and are not split here.
    /// </summary>
    public String easyGeneralCards = String.Empty;
    public String easySuperCards = String.Empty; 
    public String easyProbability = String.Empty;
    public int easyReward = new int();
    public int easyRewardType = new int();
    public int hardHeroLevel = new int();
    public String hardGeneralCards = String.Empty;
    public String hardSuperCards = String.Empty; 
    /// <summary>
    /// Unlike the other strings it has no initializer, so it is null until column 17 sets it.
    /// </summary>
    public String hardProbability;
    public int hardReward = new int();
    public int hardRewardType = new int();

    public int mCoinReward_Normal = new int();

    public int mDiamondReward_Normal = new int();

    public int mCoinReward_Hard = new int();

    public int mDiamondreward_Hard = new int();

    public int mExp_Normal = new int();
    public int mExp_Hard = new int();
    public int name_s_id = new int();
    public String mNpcName = String.Empty;

    public StageConfigData()
    {
    }
    /// <summary>
    /// Columns 25 to 28 and anything above 31 are ignored. Normal-mode coin, diamond and experience
    /// come from columns 20 to 22, while the hard-mode ones come from columns 29 to 31.
    /// </summary>
    public override void OnSetValue(int colIdx,String strValue)
    {
        switch (colIdx)
        {
            case 1:
                this.mID = int.Parse(strValue);
                break;
            case 2:
                this.mName = strValue;
                break;
            case 3:
                this.mChapterID = int.Parse(strValue);
                break;
            case 4:
                this.mSortIndex = int.Parse(strValue);
                break;
            case 5:
                this.unlockLevel = int.Parse(strValue);
                break;
            case 6:
                this.enemyHero = strValue;
                break;
            case 7:
                this.enemyHeroIcon = strValue;
                break;
            case 8:
                this.easyHeroLevel = int.Parse(strValue);
                break;
            case 9:
                this.easyGeneralCards = strValue;
                break;
            case 10:
                this.easySuperCards = strValue;
                break;
            case 11:
                this.easyProbability = strValue;
                break;
            case 12:
                this.easyReward = int.Parse(strValue);
                break;
            case 13:
                this.easyRewardType = int.Parse(strValue);
                break;

            case 14:
                this.hardHeroLevel = int.Parse(strValue);
                break;
            case 15:
                this.hardGeneralCards = strValue;
                break;
            case 16:
                this.hardSuperCards = strValue;
                break;
            case 17:
                this.hardProbability = strValue;
                break;
            case 18:
                this.hardReward = int.Parse(strValue);
                break;
            case 19:
                this.hardRewardType = int.Parse(strValue);
                break;

            case 20:
                this.mCoinReward_Normal = int.Parse(strValue);
                break;
            case 21:
                this.mDiamondReward_Normal = int.Parse(strValue);
                break;

            case 22:
                this.mExp_Normal = int.Parse(strValue);
                break;
            case 23:
                // The text key is converted to a numeric string ID here, and that number is what
                // the binary form stores.
                this.name_s_id = StrMgr.GetValueByStrKey(strValue);
                break;
            case 24:
                this.mNpcName = strValue;
                break;
            case 29:
                this.mCoinReward_Hard = int.Parse(strValue);
                break;
            case 30:
                this.mDiamondreward_Hard = int.Parse(strValue);
                break;
            case 31:
                this.mExp_Hard = int.Parse(strValue);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// easyProbability and hardProbability are not part of the binary record, so a stage loaded
    /// this way keeps them at their initial values: empty and null respectively. Field order must
    /// match WriteToStream exactly.
    /// </summary>
    public override void ReadFromStream(BinaryReader br)
    {
        this.mID = br.ReadInt32();
        this.mName = br.ReadString();
        this.mChapterID = br.ReadInt32();
        this.mSortIndex = br.ReadInt32();
        this.unlockLevel = br.ReadInt32();
        this.enemyHero = br.ReadString();
        this.enemyHeroIcon = br.ReadString();
        this.easyHeroLevel = br.ReadInt32();
        this.easyGeneralCards = br.ReadString();
        this.easySuperCards = br.ReadString();
        this.easyReward = br.ReadInt32();
        this.easyRewardType = br.ReadInt32(); 
        this.hardHeroLevel = br.ReadInt32();
        this.hardGeneralCards = br.ReadString();
        this.hardSuperCards = br.ReadString();
        this.hardReward = br.ReadInt32();
        this.hardRewardType = br.ReadInt32();
        this.mCoinReward_Normal = br.ReadInt32();
        this.mDiamondReward_Normal = br.ReadInt32();

        this.mExp_Normal = br.ReadInt32();
        this.name_s_id = br.ReadInt32();
        this.mNpcName = br.ReadString();
        this.mCoinReward_Hard = br.ReadInt32();
        this.mDiamondreward_Hard = br.ReadInt32();
        this.mExp_Hard = br.ReadInt32();
    }

    /// <summary>
    /// Written in the reader's order; the three hard-mode values come last, after mNpcName.
    /// </summary>
    public override void WriteToStream(BinaryWriter bw)
    {
        bw.Write(this.mID);
        bw.Write(this.mName);
        bw.Write(this.mChapterID);
        bw.Write(this.mSortIndex);
        bw.Write(this.unlockLevel);
        bw.Write(this.enemyHero);
        bw.Write(this.enemyHeroIcon);
        bw.Write(this.easyHeroLevel);
        bw.Write(this.easyGeneralCards);
        bw.Write(this.easySuperCards);
        bw.Write(this.easyReward);
        bw.Write(this.easyRewardType);
        bw.Write(this.hardHeroLevel);
        bw.Write(this.hardGeneralCards);
        bw.Write(this.hardSuperCards);
        bw.Write(this.hardReward);
        bw.Write(this.hardRewardType); 
        bw.Write(this.mCoinReward_Normal);
        bw.Write(this.mDiamondReward_Normal);
        bw.Write(this.mExp_Normal);
        bw.Write(this.name_s_id);
        bw.Write(this.mNpcName);

        bw.Write(this.mCoinReward_Hard);
        bw.Write(this.mDiamondreward_Hard);
        bw.Write(this.mExp_Hard);
    }
    /// <summary>
    /// The empty setter ignores assignments, and the name follows whichever string table is loaded
    /// when it is read.
    /// </summary>
    public String Name { get { return StrMgr.Get(name_s_id); } private set { } }
}
