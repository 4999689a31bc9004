/*
 * Converts a file or a string into a Sketch, logging through a callback.
 */
using System;

namespace PriveNex.Interfaces
{
    public interface IRSConverter
    {
        Sketch ConvertFile(string fileName, Action<string> LogMessage);
        Sketch ConvertData(string data, Action<string> LogMessage);
    }
}
