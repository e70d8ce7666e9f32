// Stand-in game server: the account level. The data holds no account-experience table, so the
// stand-in's own rule is a fixed experience per level: level = 1 + experience / ExpPerLevel.
using ClientNetMsg;

namespace GameServer
{
    public partial class Game
    {
        const int ExpPerLevel = 10;

        /// <summary>Adds experience and raises the account level it reaches, telling the player both.</summary>
        void GainExp(Account acc, int exp)
        {
            acc.Data.mAccountExp += exp;
            SendMember(acc, MsgAccountMemberUpdateNotice.EMember.mAccountExp, acc.Data.mAccountExp);
            int level = 1 + (int)(acc.Data.mAccountExp / ExpPerLevel);
            if (level > acc.Data.mAccountLevel)
            {
                acc.Data.mAccountLevel = level;
                SendMember(acc, MsgAccountMemberUpdateNotice.EMember.mAccountLevel, level);
            }
        }
    }
}
