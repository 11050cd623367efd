using System;

namespace lorriVia.UI.Design
{
	/// <summary>
	/// Marks a tuple property as a colour, so TupleArrayConverter names its elements R, G, B, A.
	/// </summary>
	public class ColorAttribute : Attribute
	{
		public static readonly ColorAttribute Yes = new ColorAttribute();
	}
}
