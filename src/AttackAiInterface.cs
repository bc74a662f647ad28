/// <summary>
/// 飞机遭遇攻击时候使用接口
/// </summary>
public interface AttackAiInterface
{

    void AttackAI(PlaneM planeBase);

}
