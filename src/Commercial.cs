/*
 * Checks whether an encrypted licence value matches the host of the current request. A localhost
 * request passes. Otherwise the authority (with port) and the bare host are each cut down to their
 * last two labels and compared, ignoring case, with the decrypted value.
 */
using System;
using GMaps.Classes.Helpers;
using Subgurim.Web;

namespace Subgurim.Controles
{

	internal class Commercial
	{
		#region profesional

		internal static bool profesional(string encr)
		{
			// A missing value never passes, even on localhost.
			if (String.IsNullOrEmpty(encr)) return false;

			if (GMapHelper.IsInLocalHost()) return true;
			
			Uri pageUrl = PageContext.Request.Url;
			string customHost = GetCustomUrl(pageUrl.Authority);
			string customUrl = GetCustomUrl(pageUrl.Host);

			return (customHost.Equals(SecurityHelper.Decrypt(encr), StringComparison.InvariantCultureIgnoreCase) || customUrl.Equals(SecurityHelper.Decrypt(encr), StringComparison.InvariantCultureIgnoreCase));
		}

		private static string GetCustomUrl(string customUrl)
		{
			// Only names with two or more dots are shortened. For example, "a.b.c" becomes "b.c"
			// and "a.b.c:8080" becomes "b.c:8080".
			if (System.Text.RegularExpressions.Regex.Matches(customUrl, @"\.").Count > 1)
			{
				var lastIndexOfCore = customUrl.LastIndexOf('.');
				var coreUrl = customUrl.Substring(0, lastIndexOfCore);
				var firstIndexOfCore = coreUrl.LastIndexOf('.');
				customUrl = customUrl.Substring(firstIndexOfCore + 1);
			}
			return customUrl;
		}

		#endregion
	}
}
