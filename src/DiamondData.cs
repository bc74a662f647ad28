/// <summary>
/// Plain data record: integer num, price and tuijian, plus string info.
/// </summary>
public class DiamondData
{ 
	public int num;
	public int price;
	public int tuijian;
	public string info;
}
