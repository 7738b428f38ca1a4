// Stand-in for UnityScript's runtime: the Array class and parseFloat that ControlWave calls.
using System.Globalization;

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

public static class UnityBuiltins
{
	public static float parseFloat(object value) => System.Convert.ToSingle(value, CultureInfo.InvariantCulture);
}
