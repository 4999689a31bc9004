/*
 * Wraps BinaryReader so that every read, peek, buffer fill, close and dispose runs while holding a
 * lock on the reader object itself. Calls made on one reader from several threads therefore run
 * one at a time, and each sees a consistent buffer and stream position. Only single calls are
 * covered. A caller that needs several reads to stay together, such as a length and then its
 * payload, must lock the same reader around them. This works because the lock object is the
 * instance.
 */
using System;
using System.IO;
using System.Text;

namespace Chanalyzer
{
    class SynchronizedBinaryReader : BinaryReader
    {
        public SynchronizedBinaryReader(Stream input) : base(input)
        {
        }

        public SynchronizedBinaryReader(Stream input, Encoding encoding)
            : base(input, encoding)
        {
        }

        /// <summary>
        /// This is not locked, so the returned stream can be read or repositioned directly, outside
        /// the lock that guards the reader's own calls.
        /// </summary>
        public override Stream BaseStream
        {
            get { return base.BaseStream; }
        }

        public override void Close()
        {
            // Taking the lock makes a close wait for any read already running on another thread.
            lock (this) base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            lock (this) base.Dispose(disposing);
        }

        public override bool Equals(object obj)
        {
            lock (this) return base.Equals(obj);
        }

        /// <summary>
        /// The base read methods call FillBuffer while they already hold this lock. The .NET
        /// monitor is reentrant for the same thread, so the nested lock does not block.
        /// </summary>
        protected override void FillBuffer(int numBytes)
        {
            lock (this) base.FillBuffer(numBytes);
        }

        public override int GetHashCode()
        {
            lock (this) return base.GetHashCode();
        }

        public override int PeekChar()
        {
            lock (this) return base.PeekChar();
        }

        public override int Read()
        {
            lock (this) return base.Read();
        }

        public override int Read(byte[] buffer, int index, int count)
        {
            lock (this) return base.Read(buffer, index, count);
        }

        public override int Read(char[] buffer, int index, int count)
        {
            lock (this) return base.Read(buffer, index, count);
        }

        public override bool ReadBoolean()
        {
            lock (this) return base.ReadBoolean();
        }

        public override byte ReadByte()
        {
            lock (this) return base.ReadByte();
        }

        public override byte[] ReadBytes(int count)
        {
            lock (this) return base.ReadBytes(count);
        }

        public override char ReadChar()
        {
            lock (this) return base.ReadChar();
        }

        public override char[] ReadChars(int count)
        {
            lock (this) return base.ReadChars(count);
        }

        public override decimal ReadDecimal()
        {
            lock (this) return base.ReadDecimal();
        }

        public override double ReadDouble()
        {
            lock (this) return base.ReadDouble();
        }

        public override short ReadInt16()
        {
            lock (this) return base.ReadInt16();
        }

        public override int ReadInt32()
        {
            lock (this) return base.ReadInt32();
        }

        public override long ReadInt64()
        {
            lock (this) return base.ReadInt64();
        }

        public override sbyte ReadSByte()
        {
            lock (this) return base.ReadSByte();
        }

        public override float ReadSingle()
        {
            lock (this) return base.ReadSingle();
        }

        /// <summary>
        /// The length prefix and the characters are both read inside one base call under one lock,
        /// so another thread's read cannot split a string.
        /// </summary>
        public override string ReadString()
        {
            lock (this) return base.ReadString();
        }

        public override ushort ReadUInt16()
        {
            lock (this) return base.ReadUInt16();
        }

        public override uint ReadUInt32()
        {
            lock (this) return base.ReadUInt32();
        }

        public override ulong ReadUInt64()
        {
            lock (this) return base.ReadUInt64();
        }

        public override string ToString()
        {
            lock (this) return base.ToString();
        }
    }
}
