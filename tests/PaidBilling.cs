// Test-only billing SDK (stands in for a real payment SDK): records each payment the game asks for and,
// when Pays is set, answers as a paying SDK would (OnBillingPublic with the index on "SdkControl");
// otherwise it answers unpaid as the project's stand-in does. Boot() restores the unpaid stand-in.
using System.Collections.Generic;
using UnityEngine;

public class PaidBilling : PublicSDKAndroid
{
    public readonly List<int> Asked = new List<int>();
    public bool Pays;

    /// <summary>Sets this SDK as the game's billing: paying, or only recording.</summary>
    public static PaidBilling Use(bool pays)
    {
        PaidBilling b = new PaidBilling { Pays = pays };
        Instance = b;
        return b;
    }

    public override void doBilling(int index, string callback) { Bill(index, callback); }
    public override void doBilling_YD(int index, string callback) { Bill(index, callback); }
    public override void doBilling_DX(int index, string callback) { Bill(index, callback); }
    public override void doBilling_LT(int index, string callback) { Bill(index, callback); }
    public override void doBilling_YF(int index, string callback) { Bill(index, callback); }

    void Bill(int index, string callback)
    {
        Asked.Add(index);
        if (Pays) GameObject.Find("SdkControl").SendMessage(callback, index.ToString());
        else base.doBilling(index, callback);
    }
}
