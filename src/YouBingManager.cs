/*
 * Plain abstract class, not derived from MonoBehaviour, that declares fifteen parameterless void
 * methods numbered 1 to 15, which each YouBing subclass must override; SBManager's coroutine
 * constructs those subclasses with new and invokes YouBingFun_1.
 */
using UnityEngine;

public abstract class YouBingManager
{
    public abstract void YouBingFun_1();

    public abstract void YouBingFun_2();

    public abstract void YouBingFun_3();

    public abstract void YouBingFun_4();

    public abstract void YouBingFun_5();

    public abstract void YouBingFun_6();

    public abstract void YouBingFun_7();

    public abstract void YouBingFun_8();

    public abstract void YouBingFun_9();

    public abstract void YouBingFun_10();

    public abstract void YouBingFun_11();

    public abstract void YouBingFun_12();

    public abstract void YouBingFun_13();

    public abstract void YouBingFun_14();

    public abstract void YouBingFun_15();
}
