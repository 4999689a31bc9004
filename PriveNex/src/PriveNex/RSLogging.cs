/*
 * Appends timestamped lines to a per-day log file under the user's local application data folder,
 * creating the folder when it is missing. A static lock serializes writers within this process.
 */
using System;

namespace PriveNex
{
    public class RSLogging
    {
        private static object logLock = new object();
        public static void Log(string msg)
        {
            lock (logLock) 
            {
                string file = GetLogFile();
                string folder = System.IO.Path.GetDirectoryName(file);
                if (!System.IO.Directory.Exists(folder))
                    System.IO.Directory.CreateDirectory(folder);
                try
                {
                    // The timestamp is padded to 25 characters so that messages line up in a
                    // column.
                    System.IO.File.AppendAllText(file, DateTime.Now.ToString().PadRight(25) + msg + Environment.NewLine);
                }
                catch (System.IO.IOException)
                {
                    // There is one retry after half a second. If the second append also fails, its
                    // exception reaches the caller.
                    System.Threading.Thread.Sleep(500);
                    System.IO.File.AppendAllText(file, DateTime.Now.ToString().PadRight(25) + msg + Environment.NewLine);
                }
            }
        }

        internal static String GetLogFile()
        {
            String folder = GetLogFolder();
            // The file name comes from today's date in yyyy-MM-dd form, so a new file starts each
            // day.
            return System.IO.Path.Combine(folder, DateTime.Today.ToString("yyyy-MM-dd") + ".log");
        }

        public static String GetLogFolder()
        {
            // The resulting path is LocalApplicationData\PriveNex\App\Logs.
            string folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            folder = System.IO.Path.Combine(folder, "PriveNex");
            folder = System.IO.Path.Combine(folder, "App");
            folder = System.IO.Path.Combine(folder, "Logs");

            if (!System.IO.Directory.Exists(folder))
                System.IO.Directory.CreateDirectory(folder);

            return folder;
        }
    }
}
