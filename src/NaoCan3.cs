/*
 * Stateless NaoCanManager whose eleven methods return int arithmetic on a and b: five return sums
 * and two return products, and the rest return the difference, the quotient, b itself, and a times
 * negated b.
 */
using UnityEngine;

public class NaoCan3 : NaoCanManager
{
    public override int NaoCanFun1(int a, int b)
    {
        return a + b;
    }

    public override int NaoCanFun10(int a, int b)
    {
        return a + b;
    }

    public override int NaoCanFun11(int a, int b)
    {
        return a + b;
    }

    public override int NaoCanFun2(int a, int b)
    {
        return a - b;
    }

    public override int NaoCanFun3(int a, int b)
    {
        return a * b;
    }

    public override int NaoCanFun4(int a, int b)
    {
        return a / b;
    }

    public override int NaoCanFun5(int a, int b)
    {
        return a = b;
    }

    public override int NaoCanFun6(int a, int b)
    {
        // The assignment only changes the parameter copy, so (3, 4) returns 12.
        return a = a * b;
    }

    public override int NaoCanFun7(int a, int b)
    {
        return a * (-b);
    }

    public override int NaoCanFun8(int a, int b)
    {
        return a + b;
    }

    public override int NaoCanFun9(int a, int b)
    {
        return a + b;
    }
}
