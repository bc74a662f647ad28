/// <summary>
/// Plain data record of three integers: type, num and vipshuangbei.
/// </summary>
public class QiandaoData
{ 
	public int type;
	public int num;
	public int vipshuangbei;
}
