using System;
using System.Collections.Generic;

namespace PriveNex
{
    /// <summary>
    /// The parameters of a web start, as the query of the address PriveNex is started with
    /// (name=value pairs after '?', joined by '&amp;').
    /// </summary>
    internal static class ParseURL
    {
        /// <summary>
        /// The parameters in url (WebParseResults is in WebConnection.cs); an argument that is not
        /// such an address (a file name, "-open") has none.
        /// </summary>
        internal static WebParseResults ParseWeb(string url)
        {
            WebParseResults results = new WebParseResults { Parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) };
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
