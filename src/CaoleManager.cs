/*
 * Abstract MonoBehaviour base that declares seventeen parameterless void hooks for concrete Caole
 * subclasses to override, and overrides ToString to return a constant, so every instance prints
 * the same text whichever subclass it is.
 */
using UnityEngine;

public abstract class CaoleManager : MonoBehaviour
{
    /// <summary>
    /// Not abstract, so subclasses inherit this result unless they override it again.
    /// </summary>
    public override string ToString()
    {
        return "Dummy250";
    }

    public abstract void CaoleFun1();

    public abstract void CaoleFun2();

    public abstract void CaoleFun3();

    public abstract void CaoleFun4();

    public abstract void CaoleFun5();

    public abstract void CaoleFun6();

    public abstract void CaoleFun7();

    public abstract void CaoleFun8();

    public abstract void CaoleFun9();

    public abstract void CaoleFun10();

    public abstract void CaoleFun11();

    public abstract void CaoleFun12();

    public abstract void CaoleFun13();

    public abstract void CaoleFun14();

    public abstract void CaoleFun15();

    public abstract void CaoleFun16();

    public abstract void CaoleFun17();
}
