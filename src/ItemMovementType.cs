public enum ItemMovementType : byte
{
    Liner = 0,          //直线
    Bounce = 1,         //弹跳
    Down = 2,           //向下
}
