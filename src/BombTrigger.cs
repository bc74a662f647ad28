/// <summary>
/// 自爆怪爆炸的伤害范围
/// (伤害为自爆怪的攻击力，碰到主角时与机关一样造成伤害)
/// </summary>
public class BombTrigger : DamageGear
{
}
