/*
 * Exception type carrying only a message, passed unchanged to the base Exception constructor.
 */
using System;
using System.Runtime.Serialization.Formatters;

namespace PriveNex
{
    public class PriveNexNotRegisteredException : Exception
    {
        public PriveNexNotRegisteredException(string msg): base(msg)
        {
        }
    }
}
