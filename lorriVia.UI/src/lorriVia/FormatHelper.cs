using System;
using System.Globalization;

namespace lorriVia
{
	public static class FormatHelper
	{
		/// <summary>
		/// Converts the value to a string, aiming to always include a separator (. or ,),
		/// even if the value is whole.
		/// </summary>
		/// <example>
		/// (26759).ToString() -> "26759"
		/// FormatHelper.ToStringForcePoint(..., 26759)) -> "26759,"
		/// (26759.65).ToString() -> "26759,65"
		/// FormatHelper.ToStringForcePoint(..., 26759.65)) -> "26759,65"
		/// </example>
		public static string ToStringForcePoint<T>(IFormatProvider formatProvider, T value)
		{
			// Formats with the given provider so the separator check below uses the same culture.
			String strValue = (value is IFormattable) ?				
				((IFormattable)value).ToString(null, formatProvider)
				: value.ToString();
			
			NumberFormatInfo nfi = (NumberFormatInfo)formatProvider.GetFormat(typeof(NumberFormatInfo));
			// A provider without number format data gives the plain string back.
			if (nfi == null)
				return strValue;
				
			if (!strValue.Contains(nfi.NumberDecimalSeparator)) {
				// In exponent notation the separator goes before the exponent, e.g. "1E+20"
				// becomes "1.E+20" with '.' as separator.
				int expIndex = Math.Max(strValue.IndexOf('e'), strValue.IndexOf('E'));
				if (expIndex == -1) {
					strValue += nfi.NumberDecimalSeparator;
				} else {
					strValue = strValue.Insert(expIndex, nfi.NumberDecimalSeparator);
				}
			}
			
			return strValue;
		}
	}
}
