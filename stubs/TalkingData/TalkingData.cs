// Stand-in for the TalkingData game-analytics SDK (TalkingDataGA, TDGAAccount, TDGAItem, TDGAMission,
// TDGAVirtualCurrency): every call is accepted and nothing is recorded or sent anywhere.
using System.Collections.Generic;

public static class TalkingDataGA
{
    public static void OnStart(string appId, string channelId) { }
    public static void OnEnd() { }
    public static void OnEvent(string actionId, Dictionary<string, object> parameters) { }
}

public class TDGAAccount
{
    public static TDGAAccount SetAccount(string accountId) { return new TDGAAccount(); }
    public void SetLevel(int level) { }
    public void SetAccountType(AccountType type) { }
    public void SetGameServer(string gameServer) { }
}

public static class TDGAItem
{
    public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency) { }
}

public static class TDGAMission
{
    public static void OnBegin(string missionId) { }
    public static void OnCompleted(string missionId) { }
    public static void OnFailed(string missionId, string failedCause) { }
}

public static class TDGAVirtualCurrency
{
    public static void OnReward(double virtualCurrencyAmount, string reason) { }
}
