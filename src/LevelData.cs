public class LevelData
{
	public string name;
	public string info;
	public int type;
	//战力建议值
	public int power;
	//击杀数目标
	public int mubiao;
	//通关获得金币
	public int gold;
	//角色动画类型
	public int zhang;
	//通关获得守护灵数目(有些摧毁目标可能有守护灵数目)
	public int shoushengNum;
}
