/*
 * Turns game events into Umeng.GA calls. Visits and custom events become named events; sign-in,
 * purchases and payments go to their own calls, and stage start, win or fail become level calls.
 */
using UnityEngine;

/// <summary>
/// The game's analytics calls, forwarded to Umeng's game analytics.
/// </summary>
public class GameStatistics : MonoBehaviour
{
    public static GameStatistics mInstance;

    void Awake()
    {
        mInstance = this;
    }

    public void VisitInterface(EGameInterface gameInterface)
    {
        // The event id is "Visit" followed by the enum member's name, not its number.
        Umeng.GA.Event("Visit" + gameInterface);
    }

    public void CustomStatistics(ECustomEvents customEvent)
    {
        Umeng.GA.Event(customEvent.ToString());
    }

    public void SignIn(string userName)
    {
        Umeng.GA.ProfileSignIn(userName);
    }

    /// <summary>
    /// amount and price default to 1 and 0, so Buy(item) records one item with no price.
    /// </summary>
    public void Buy(BuyItem item, int amount = 1, double price = 0)
    {
        Umeng.GA.Buy(item.ToString(), amount, price);
    }

    public void Pay(double rmb, int dollar)
    {
        Umeng.GA.Pay(rmb, dollar);
    }

    public void GameStage(PveState state, int stageID)
    {
        // Stage id 12 gives the level name Stage12; states other than start, win and fail send
        // nothing.
        string level = "Stage" + stageID;
        switch (state)
        {
            case PveState.PveStart:
                Umeng.GA.StartLevel(level);
                break;
            case PveState.PveWin:
                Umeng.GA.FinishLevel(level);
                break;
            case PveState.PveFail:
                Umeng.GA.FailLevel(level);
                break;
        }
    }
}
