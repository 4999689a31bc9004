/*
 * Deletes the top-level .wsr files in the temp folder whose last write is older than the given
 * time.
 */
using System;
using System.IO;

namespace Chanalyzer
{
    internal static class Cleanup
    {
		internal static void DeleteOldFiles(DateTime time)
        {
			string[] fileList = Directory.GetFiles(Path.GetTempPath(), "*.wsr", SearchOption.TopDirectoryOnly);
			foreach (string filename in fileList)
			{
				FileInfo fi = new FileInfo(filename);
				if (fi.LastWriteTime < time)
				{
					// IO and access errors are swallowed, so one file that cannot be deleted does
					// not stop the rest.
					try
					{
						fi.Delete();
					}
					catch (System.IO.IOException)
					{
					}
					catch (System.UnauthorizedAccessException)
					{
					}
				}
            }		
		}
    }
}
