// Stand-in for the TalkingData analytics SDK (TalkingDataGA, TDGAAccount, TDGAVirtualCurrency): prints what it would report.
using System;

public class TalkingDataGA
{
    public static void OnStart(string appId, string channel)
    {
        Console.WriteLine("[analytics] start " + appId + " channel " + channel);
    }

    public static string GetDeviceId()
    {
        // A fixed ID in this stub; TalkingData returns the device's own identifier.
        return "TDGA-DEVICE-0001";
    }
}

public class TDGAAccount
{
    public static TDGAAccount SetAccount(string accountId)
    {
        Console.WriteLine("[analytics] account " + accountId);
        return new TDGAAccount();
    }
}

public class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
        Console.WriteLine("[analytics] charge request " + orderId + " " + iapId + " " + currencyAmount + " " + currencyType + " " + virtualCurrencyAmount + " " + paymentType);
    }

    public static void OnChargeSuccess(string orderId)
    {
        Console.WriteLine("[analytics] charge success " + orderId);
    }
}
