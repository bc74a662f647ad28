/// <summary>
/// 条件类型
/// </summary>
public enum ConditionType
{
    None,
    OrderClickButton,   //顺序点击
    ContinuousClick,    //连续点击
}
