/// <summary>
/// Plain data record: integer id and num, plus the float jiazhi.
/// </summary>
public class Choujiang2Data
{
	public int id;
	public int num;
	public float jiazhi;
}
