/*
 * Plain abstract class, not a MonoBehaviour, so subclasses are created with new; it declares
 * eleven abstract methods, each taking two ints and returning an int, that every NaoCan subclass
 * overrides.
 */
using UnityEngine;

public abstract class NaoCanManager
{
    public abstract int NaoCanFun1(int a, int b);

    public abstract int NaoCanFun2(int a, int b);

    public abstract int NaoCanFun3(int a, int b);

    public abstract int NaoCanFun4(int a, int b);

    public abstract int NaoCanFun5(int a, int b);

    public abstract int NaoCanFun6(int a, int b);

    public abstract int NaoCanFun7(int a, int b);

    public abstract int NaoCanFun8(int a, int b);

    public abstract int NaoCanFun9(int a, int b);

    public abstract int NaoCanFun10(int a, int b);

    public abstract int NaoCanFun11(int a, int b);
}
