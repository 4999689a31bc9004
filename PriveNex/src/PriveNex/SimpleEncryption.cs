using System;

namespace PriveNex
{
    /// <summary>
    /// Decrypts the tokens a web host hands in to override the web licence check
    /// (CallFunction "overrideweblicence"). The key they are encrypted with is not part of this
    /// source, so no token can be read and none overrides the check.
    /// </summary>
    public static class SimpleEncryption
    {
        public static string DecryptStringAES(string cipherText)
        {
            throw new NotSupportedException("Web licence override tokens cannot be read here.");
        }
    }
}
