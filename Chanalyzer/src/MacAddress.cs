using System;
using System.Text;

namespace Chanalyzer
{
    /// <summary>
    /// Wrapper for array of 6 bytes that represent the Mac Address.
    /// </summary>
    public class MacAddress
    {
        /// <summary>
        /// The public constructor never leaves this null. GetHashCode still checks for null because
        /// the private constructor does not set it.
        /// </summary>
        private byte[] _bytes;

        private MacAddress()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bytes">byte array cannot be null or Length=0</param>
        public MacAddress(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                throw new ArgumentException(Localizer.GetString("InvalidByteArray"));
            }
            // The input is copied so later changes to the caller's array cannot change this
            // address.
            _bytes = new byte[bytes.Length];
            Array.Copy(bytes, _bytes, bytes.Length);
        }

        /// <summary>
        /// Make a copy of the byte array and return it.
        /// </summary>
        public byte[] Bytes
        {
            get
            {
                // A clone is returned so callers cannot change the stored bytes.
                return (byte[])_bytes.Clone();
            }
        }

        /// <summary>
        /// Indexer for the byte array
        /// </summary>
        public byte this[int index]
        {
            get
            {
                return _bytes[index];
            }
        }

        /// <summary>
        /// Length of the byte array
        /// </summary>
        public int Length
        {
            get
            {
                return _bytes.Length;
            }
        }

        /// <summary>
        /// Format a byte[] into a string.
        /// </summary>
        /// <returns>
        /// String of the Mac Address in format xx:xx:xx:xx:xx:xx where each
        /// x is a hexidecimal digit.
        /// </returns>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            string delim = "";

            // Works for any length, not only six bytes. For example {0x00, 0x1A, 0xFF} gives
            // "00:1a:ff", in lower case.
            for (int i = 0; i < _bytes.Length; i++)
            {
                sb.Append(delim);
                sb.AppendFormat("{0:x2}", _bytes[i]);
                delim = ":";
            }

            return sb.ToString();
        }

        /// <summary>
        /// Override Equal to check if the internal bytes are equal
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            bool flag = false;

            // Null or any other type compares unequal. Different lengths are never equal, and the
            // loop stops at the first differing byte.
            if (obj is MacAddress)
            {
                MacAddress mac = (MacAddress)obj;

                // these two arrays should have the same length
                flag = (mac._bytes.Length == this._bytes.Length);
                for (int i = 0; i < this._bytes.Length && flag != false; i++)
                {
                    flag &= (mac._bytes[i] == this._bytes[i]);
                }
            }

            return flag;
        }

        public override int GetHashCode()
        {
            if (_bytes == null)
            {
                return 0;
            }
            // Hashes the same bytes as Equals, so equal addresses hash alike. Overflow wraps.
            // Example: {1, 2} gives 17*31+1 = 528, then 528*31+2 = 16370.
            int hash = 17;
            for (int i = 0; i < _bytes.Length; i++)
            {
                hash = unchecked(hash * 31 + _bytes[i]);
            }
            return hash;
        }
    }
}
