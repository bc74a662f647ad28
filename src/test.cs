/// <summary>
/// A sample object graph with fixed field values; t2Array stays null until init fills it with two
/// t2 objects.
/// </summary>
public class test
{
	public string a=  "abc"; 
	public int b=123;
	public int c=4567;
	public bool abc=true;
    public int[] aArray = new int[] { 0, 1, 2, 3 };
	public string[] bArray = new string[]{"a","b","c"};
	public t2 t2=new t2();
	public t2[] t2Array;
	public test() { }
	public void init() {
		t2Array=new t2[2];
		for (int i = 0; i < 2; i++) {
			t2Array[i]=new t2();
		}
	}
}
public class t2{
	
	public string a = string.Empty;

	public int b;

	public t2() {}
}
