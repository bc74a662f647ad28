/// <summary>
/// 飞机受击使用接口
/// </summary>
public interface HitInterFace
{
    void Hit(PlaneM planeBase, int damage);
}
