/*
 * Gives EGameObjType.Hero the name ECardType.Hero for card code.
 */
namespace Game
{
    public static class ECardType
    {
        public const EGameObjType Hero = EGameObjType.Hero;
    }
}
