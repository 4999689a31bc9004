using System;
using System.Collections.Generic;

namespace PriveNex
{
    /// <summary>
    /// The parameters of a web start, as the query of the address PriveNex is started with
    /// (name=value pairs after '?', joined by '&amp;').
    /// </summary>
    public class WebParseResults
    {
        public readonly Dictionary<string, string> Parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }

    public static class ParseURL
    {
        /// <summary>
        /// The parameters in url; an argument that is not such an address (a file name, "-open")
        /// has none.
        /// </summary>
        public static WebParseResults ParseWeb(string url)
        {
            WebParseResults results = new WebParseResults();
            int query = url.IndexOf('?');
            if (query < 0)
                return results;
            foreach (string pair in url.Substring(query + 1).Split('&'))
            {
                int equals = pair.IndexOf('=');
                if (equals > 0)
                    results.Parameters[Uri.UnescapeDataString(pair.Substring(0, equals))] = Uri.UnescapeDataString(pair.Substring(equals + 1).Replace('+', ' '));
            }
            return results;
        }
    }
}
