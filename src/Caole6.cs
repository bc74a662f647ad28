/*
 * Concrete CaoleManager whose seventeen parameterless overrides are all empty, so invoking any of
 * them, repeatedly or out of order, does nothing. Through the base it is a MonoBehaviour
 * component, and it inherits the base's unchanging ToString result.
 */
using UnityEngine;

public class Caole6 : CaoleManager
{
    public override void CaoleFun1()
    {
    }

    public override void CaoleFun2()
    {
    }

    public override void CaoleFun3()
    {
    }

    public override void CaoleFun4()
    {
    }

    public override void CaoleFun5()
    {
    }

    public override void CaoleFun6()
    {
    }

    public override void CaoleFun7()
    {
    }

    public override void CaoleFun8()
    {
    }

    public override void CaoleFun9()
    {
    }

    public override void CaoleFun10()
    {
    }

    public override void CaoleFun11()
    {
    }

    public override void CaoleFun12()
    {
    }

    public override void CaoleFun13()
    {
    }

    public override void CaoleFun14()
    {
    }

    public override void CaoleFun15()
    {
    }

    public override void CaoleFun16()
    {
    }

    public override void CaoleFun17()
    {
    }
}
