/*
 * Turns the application's dotted version string into four numbers, formats them as short or full
 * version text, fetches a version string from the update URL and compares two version strings part
 * by part.
 */
namespace Chanalyzer
{
	using System;
	using System.Windows.Forms;
	using System.Net;
	using System.IO;

	public sealed class Version
	{
		private Version() { }

		/// <summary>
		/// Reads at most four dot-separated parts and ignores anything after the fourth; a missing
		/// or non-numeric part becomes 0, so "2.5.x" gives 2, 5, 0, 0.
		/// </summary>
		private static int[] GetVersionNumbers(string versionString)
		{
			int[] versionNumbers = new int[4];
			for(int i=0; i<versionNumbers.Length; i++)
			{
				int period = versionString.IndexOf('.');
				int number;
				try 
				{
					if(period != -1)
					{
						number = int.Parse(versionString.Substring(0, period));
					}
					else
					{
						number = int.Parse(versionString);
					}
				} 
				catch (Exception) 
				{
					number = 0;
				}
				versionNumbers[i] = number;
				// When no period is left, the remaining slots are parsed from an empty string and
				// become 0.
				versionString = period != -1 ? versionString.Substring(period + 1) : "";
			}
			return versionNumbers;
		}

		private static int[] GetVersionNumbers()
		{
			return GetVersionNumbers(Application.ProductVersion);
		}

		public static string GetVersion()
		{
			int[] versionArray = GetVersionNumbers();

			string majorVersion = versionArray[0].ToString();
			// The minor part is padded to two digits, so version 3.7 becomes "3.07".
			string minorVersion = String.Format("{0:D2}", versionArray[1]);

			return majorVersion + "." + minorVersion;
		}
		
		public static string GetFullVersion()
		{
			int[] versionArray = GetVersionNumbers();
			return String.Format("{0}.{1}.{2}.{3}", versionArray[0],
				versionArray[1], versionArray[2], versionArray[3]);
		}

		public static string GetLatestVersion()
		{
			// check the vendor web site to see if there are new updates
			string webVersion = "";
			try
			{
				// Times out after 15 seconds; only a WebException is caught and shown, so other
				// failures propagate, and an empty result means the fetch failed.
				webVersion = GetWebPageText(Properties.Settings.Default.UpdateUrl + "lite_version.txt", 15);
			}
			catch (WebException web)
			{
				MessageBox.Show(web.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return webVersion;
		}

		public static int CompareVersions(string version1, string version2)
		{
			int[] versionArray = GetVersionNumbers(version1);
			int[] otherVersionArray = GetVersionNumbers(version2);

			int comparison = 0;
			// Stops at the first part that differs; the result is positive when version1 is
			// greater, and 1.2 against 1.10 gives 2 - 10 = -8.
			for(int i=0; comparison == 0 && i<versionArray.Length; i++)
			{
				comparison = versionArray[i] - otherVersionArray[i];
			}

			return comparison;
		}

		public static string GetWebPageText(string url, int timeoutInSeconds)
		{
			string pageText = null;

			Uri uri = new Uri(url);
			WebRequest request = WebRequest.Create(uri);
			// Timeout is in milliseconds, hence the factor of 1000.
			request.Timeout = 1000 * timeoutInSeconds;

			using (Stream stream = request.GetResponse().GetResponseStream())
			{
				using (StreamReader reader = new StreamReader(stream))
				{
					pageText = reader.ReadToEnd();
				}
			}

			request.GetResponse().Close();
			return pageText;
		}
	}
}
