/// <summary>
/// Declares card enums backed by short, all numbered from 0, and the ICardDetailBaseData contract.
/// Its get and set pairs let one object carry both a network card item and its config data. A
/// setter is expected to make the matching getter return the new value.
/// </summary>
public enum ControlCardType : short
{
    Card_Normal = 0,
    Card_Other = 1,
    Card_All = 2,
    Card_Appoint =3,
    Card_Drug = 4,
};

/// <summary>
/// Game.CardQuality has the same names and values but is a separate type, so converting between the
/// two needs an explicit cast.
/// </summary>
public enum CardQuality : short
{
    Q_White = 0,
    Q_Green,
    Q_Blue,
    Q_Yellow,
    Q_Orange,
    Q_Red,
    Q_Purple,
    Q_Black,
}

public enum EsummonPos : short
{
    ES_Null = 0,
    ES_Normal = 1,
    ES_Half = 2,
    ES_Side = 3,
}

public enum PlaceCardTarget : short
{
    PT_Null = 0,
    PT_Self = 1,
    PT_Other = 2,
    PT_Both = 3,
}

public enum PlaceCardTargetType : short
{
    PC_Null = 0,
    PC_NoCard = 1,    //空格
    PC_HaveCard = 2,  //有卡格
    PC_HeroCard = 3,  //主公卡格
    PC_CardNum = 4,   //随从
    PC_NotHero = 5, //不是主公卡格
}

public enum EffectPos : short
{
    EP_Normal = 0,
    EP_Camera = 1,
    EP_Center = 2,
    EP_Save = 3,
    Ep_Load = 4,
}

public interface ICardDetailBaseData
{
    ClientNetMsg.DataDef.CDItemCard GetCDItemCard();

    void SetCDItemCard(ClientNetMsg.DataDef.CDItemCard item);

    void SetConfig(CardConfigData config);

    CardConfigData GetConfig();
}
