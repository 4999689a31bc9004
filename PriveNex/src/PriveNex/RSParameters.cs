/*
 * Records at startup whether the program runs as a desktop sketch or a web sketch, judged from the
 * command-line arguments, and keeps the parsed web parameters for later lookup. Setup must run
 * before the flags or GetWebParam are read.
 */
using System;

namespace PriveNex
{
    public static class RSParameters
    {
        #region Public Properties

        public static bool IsWebSketch { get; private set; }

        public static bool IsDesktopSketch { get; private set; }

        #endregion

        #region Private Properties

        private static WebParseResults WebParams { get; set; }

        #endregion

        #region Private Data

        private static string[] commandLineArgs;

        #endregion

        #region Public Methods

        public static string GetWebParam(string paramName)
        {
            string val;
            // A missing parameter yields an empty string, not null. WebParams is set only by a
            // Setup call with at least one argument.
            if (WebParams.Parameters.TryGetValue(paramName, out val))
                return val;
            else
                return "";
        }

        public static void Setup(string[] args)
        {
            commandLineArgs = args;

            if (args.Length == 0) // Web parameters passed via url are always reported as the first argument.
            {
                IsDesktopSketch = true;
                IsWebSketch = false;
            }
            else
            {
                // A web sketch is detected by an argument with the prefix 'privenex.web.user'.
                for (int i = 0; i < commandLineArgs.Length; i ++)
                {
                    string arg = commandLineArgs[i];
                    // The prefix test ignores case. Once any argument matches, IsWebSketch stays
                    // true for the rest of the scan.
                    if (arg.ToLower().StartsWith("privenex.web.user"))
                    {
                        IsWebSketch = true;
                    }
                    IsDesktopSketch = !IsWebSketch;

                    // The parameters are always parsed from the first argument, whichever argument
                    // carried the prefix.
                    WebParams = ParseURL.ParseWeb(args[0]);
                }
            }
        }

        #endregion
    }
}
