public enum SpineBeginnerBodyState
{
    Idle = 0,           //待机
    Running = 1,        //跑
    Jumping = 2,        //跳
}
