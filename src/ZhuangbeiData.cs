/// <summary>
/// Plain data record: name, info, buyType and integer arrays for tishengAtt, prices and power.
/// </summary>
public class ZhuangbeiData
{
	public string name;
	public string info;
	public int[] tishengAtt;
	public int buyType;
	public int[] buyPrice;
	public int[] upType;
	public int[] upPrice;
	public int[] power;


}
