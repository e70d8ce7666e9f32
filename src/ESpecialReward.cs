/// <summary>
/// Gold-mine output type ids (GoldMine mTypeID_2).
/// </summary>
public enum ESpecialReward : ushort
{
    Anima = 8,
    Soul = 11,
    Gold = 12,
}
