/*
 * Gives SpecialEffect.SE_Null the name ESpecialEffect.E_Null for effect code.
 */
namespace Game
{
    public static class ESpecialEffect
    {
        public const SpecialEffect E_Null = SpecialEffect.SE_Null;
    }
}
