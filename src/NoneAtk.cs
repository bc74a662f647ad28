/// <summary>
/// Attack strategy whose AttackAI does nothing; AttackStrategy returns it for planes that never
/// fire.
/// </summary>
public class NoneAtk : AttackAiInterface
{
    public NoneAtk()
    { }
    public void AttackAI(PlaneM planeBase)
    { }
}
