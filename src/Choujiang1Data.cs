/// <summary>
/// Plain data record pairing four integer IDs with four integer arrays.
/// </summary>
public class Choujiang1Data
{
	public int zhang1ID;
	public int[] zhang1Num;
	public int zhang2ID;
	public int[] zhang2Num;
	public int zhang3ID;
	public int[] zhang3Num;
	public int zhang4ID;
	public int[] zhang4Num;
}
