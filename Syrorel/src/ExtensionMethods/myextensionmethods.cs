/*
 * Formats dates as yyyy-MM-dd and decimals with two fixed decimals, a dot and no grouping, so
 * 1234.5m gives "1234.50".
 */
using System;
using System.Globalization;

namespace ExtensionMethods
{
	public static class MyExtensionMethods
	{
		public static string ToXML(this DateTime date)
		{
			return date.Date.ToString("yyyy-MM-dd");
		}
		public static string ToXML(this decimal ertek)
		{
			NumberFormatInfo numberFormatInfo = new NumberFormatInfo
			{
				NumberDecimalSeparator = ".",
				NumberGroupSeparator = ""
			};
			return ertek.ToString("F2", numberFormatInfo);
		}
	}
}
