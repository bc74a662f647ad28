// Stand-in for the payment SDK's Unity bridge (PublicSDKAndroid): every payment answers unpaid,
// through SdkControl's failCallBack on the boot scene's "SdkControl" object. Only tests may subclass it to pay.
using System;
using UnityEngine;

public class PublicSDKAndroid
{
    public static PublicSDKAndroid Instance { get; set; } = new PublicSDKAndroid();

    public virtual void doBilling(int index, string callback) { Unpaid(index); }
    public virtual void doBilling_YD(int index, string callback) { Unpaid(index); }
    public virtual void doBilling_DX(int index, string callback) { Unpaid(index); }
    public virtual void doBilling_LT(int index, string callback) { Unpaid(index); }
    public virtual void doBilling_YF(int index, string callback) { Unpaid(index); }

    static void Unpaid(int index)
    {
        Console.WriteLine("[sdk] payment " + index + " not paid");
        GameObject.Find("SdkControl").SendMessage("failCallBack", index.ToString());
    }

    public virtual void ExitWithUI()
    {
        Console.WriteLine("[sdk] the exit dialog shows");
    }
}
