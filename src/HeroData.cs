/// <summary>
/// Plain data record: name, info, buyType and integer arrays such as att, hp and prices.
/// </summary>
public class HeroData
{
	public string name;
	public string info;
	public int[] att;
	public int[] hp;
	public int buyType;
	public int[] buyPrice;
	public int[] upType;
	public int[] upPrice;
	public int[] power;

	
}
