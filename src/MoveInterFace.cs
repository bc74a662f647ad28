/// <summary>
/// 飞机移动使用接口
/// </summary>
public interface MoveInterFace
{
    void Move(PlaneM planeBase);
}
