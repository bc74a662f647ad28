/// <summary>
/// Plain data record: name string plus integer type, jilv and num.
/// </summary>
public class ZaixianjiangliData
{ 
	public string name;
	public int type;
	public int jilv;
	public int num;
}
