// Stand-in for UnityScript's runtime: the Array class that ControlWave calls.
namespace UnityScript.Lang
{
	public class Array
	{
		readonly object[] items;
		public Array(params object[] items) { this.items = items; }
		public int length => items.Length;
		public object this[int index] => items[index];
	}
}
