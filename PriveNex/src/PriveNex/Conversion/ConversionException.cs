/*
 * Exception the area builder throws when a shape cannot be extended or closed.
 */
using System;

namespace PriveNex.Conversion
{
    internal class ConversionException : Exception
    {
        public ConversionException(string msg)
            : base(msg)
        { 
        }
    }
}
