/*
 * Plain YouBingManager subclass overriding all fifteen abstract methods with empty bodies, so each
 * call returns at once and changes nothing. The overrides are listed 1, then 10 to 15, then 2 to
 * 9; that order has no effect on behaviour. SBManager calls YouBingFun_1 on an instance of it.
 */
using UnityEngine;

public class YouBing1 : YouBingManager
{
    public override void YouBingFun_1()
    {
    }

    public override void YouBingFun_10()
    {
    }

    public override void YouBingFun_11()
    {
    }

    public override void YouBingFun_12()
    {
    }

    public override void YouBingFun_13()
    {
    }

    public override void YouBingFun_14()
    {
    }

    public override void YouBingFun_15()
    {
    }

    public override void YouBingFun_2()
    {
    }

    public override void YouBingFun_3()
    {
    }

    public override void YouBingFun_4()
    {
    }

    public override void YouBingFun_5()
    {
    }

    public override void YouBingFun_6()
    {
    }

    public override void YouBingFun_7()
    {
    }

    public override void YouBingFun_8()
    {
    }

    public override void YouBingFun_9()
    {
    }
}
