using System.Resources;
using System.Reflection;

namespace Chanalyzer
{
    /// <summary>
    /// A localized strings helper class.
    /// Very sparse but I'm building this out based on need and desire
    /// </summary>
    public sealed class Localizer
    {
        private static ResourceManager _manager;

        /// <summary>
        /// Retrieve a localized string based on the key
        /// </summary>
        /// <param name="key">Key of the desired string</param>
        /// <param name="args">parameters to be passed in</param>
        /// <returns>Localized string corresponding to the key</returns>
        public static string GetString(string key, params object[] args)
        {
            string result;
            // Create the ResourceManager if it hasn't already been done
            if (_manager == null)
            {
                // Double-checked creation so concurrent first calls build only one manager.
                lock(typeof(ResourceManager))
                {
                    if (_manager == null)
                    {
                        // The base name for the ResourceManager is the name of the class followed by Strings
                        _manager = new ResourceManager(@"Chanalyzer.LocalizerStrings", Assembly.GetExecutingAssembly());
                    }
                }

            }
            // Try-catch protects us from a resource cannot be found exception
            // Returning just the key as the value allows us to continue and at least show the user something reasonably clear
            try
            {
                // Lookups are serialized on the shared manager. A missing key yields a null
                // result, which skips formatting and is returned as null, not the key.
                lock(_manager)
                {
                    result = _manager.GetString(key);
                }
                // Add the  arguments
                if (result != null)
                {
                    // A malformed format string or too few args throws FormatException, caught
                    // below.
                    result = string.Format(result, args);
                }
            }
            catch
            {
                // Any failure, including a missing resource file, falls back to showing the key
                // itself.
                result = key;
            }
            return result;
        }
    }
}
