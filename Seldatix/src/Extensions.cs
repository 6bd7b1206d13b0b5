using System;
using System.Web;

namespace Seldatix
{
	/// <summary>
	/// Extensions are useful
	/// </summary>

	public static class Extensions
    {

		/// <summary>
		///  Url encodes string
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static string URLEncode(this String str)
		{
				// Spaces become '+' and reserved characters are %-escaped.
				return HttpUtility.UrlEncode(str);
		}

		/// <summary>
		///  Url decodes string
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static string URLDecode(this String str)
		{
			return HttpUtility.UrlDecode(str);
		}

		/// <summary>
		///  Yeah yeah, division. But this removes the ugliness of a ternary operator
		///  every time I calculate this
		/// </summary>
		/// <param name="timespan"></param>
		/// <returns></returns>
		public static double TotalYears(this TimeSpan timespan)
		{
			if (timespan.TotalDays == 0)
				return 0;
			// 365.2425 is the mean Gregorian year, so 730.485 days gives 2.
			return timespan.TotalDays / 365.2425;
		}
    }
}
