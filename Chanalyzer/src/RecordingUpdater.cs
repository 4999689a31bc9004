/*
 * Converts a version-2 recording file to version 3 in place. The constructor opens the input and
 * reads its version words. Update optionally copies the input to a backup, writes a V3 header to a
 * .tmp file, and scans every record for its lowest and highest signed sample. It then either
 * copies each record with samples shifted by that minimum, or, when all samples lie in -97..-51,
 * recodes them through a lookup table and drops repeated records. Finally it patches the offset
 * field, closes all streams and moves the .tmp file over the input.
 */
using System;
using System.Reflection;
using System.IO;
using System.Net;
using System.Collections.Generic;

using RalnoVan.Core.IO;

namespace Chanalyzer
{
	class RecordingUpdater
	{
        /// <summary>
        /// Prefix for the module name that Update's catch blocks pass to HandleException.
        /// </summary>
        public static string ModuleName = "RecordingUpdate";

        /// <summary>
        /// Byte offset where version-2 sample records begin; every pass over the input seeks here
        /// first.
        /// </summary>
        private const int V2_NUM_BYTES_IN_HEADER = 8816;
        /// <summary>
        /// Offset of the 8-byte starting-offset field in the V3 header: 4+2+4+4+2 bytes of fixed
        /// fields, then range min 4, range res 4 and num ranges 2, which sum to 26.
        /// </summary>
        private const int V3_FIRST_BOOKMARK_POS_INDEX = 26;

        private FileStream _inFile;
        private BinaryReader _reader;
        private BinaryWriter _writer;
        private FileStream _outFile;

		private string _outFileName;
        private string _inFileName;
        private string _backupFileName;

        private uint _fileVersion;
        private UInt16 _deviceVersion;

		/// <summary>
		/// Converts without taking a backup.
		/// </summary>
		public RecordingUpdater(string inFileName) : this(inFileName, null)
        {            
		}

		/// <summary>
		/// Opens the input read-only while still letting others read and write it. It reads the
		/// big-endian version word at offset 0 and the device word at offset 4, then rewinds so
		/// Update reads the header from the start.
		/// </summary>
		public RecordingUpdater(string inFileName, string backupFileName)
		{
            _inFileName = inFileName;
            _inFile = new FileStream(inFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            _reader = new BinaryReader(_inFile);

            _fileVersion = (uint)IPAddress.NetworkToHostOrder(_reader.ReadInt32());
            _deviceVersion = (UInt16)IPAddress.NetworkToHostOrder(_reader.ReadInt16());
            _inFile.Position = 0;

            // Converted data goes to this sibling file, which replaces the input only after a
            // successful copy.
            _outFileName = inFileName + ".tmp";
            
            // A backup path equal to the input is dropped, so Update never copies the file onto
            // itself; a null argument also leaves no backup.
            if (backupFileName != inFileName)
            {
                _backupFileName = backupFileName;
            }
        }

		/// <summary>
		/// Returns true only when a version-2 file was converted and moved over the input. Other
		/// versions and a failed record copy return false and leave the input in place.
		/// </summary>
		public bool Update()
        {
            // The backup is taken before the .tmp file is created, so it holds the untouched input
            // even if the conversion fails.
            if (_backupFileName != null)
            {
                FileInfo fi = new FileInfo(_inFileName);
                fi.CopyTo(_backupFileName,true);
            }

            _outFile = new FileStream(_outFileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            _writer = new BinaryWriter(_outFile);

            if (_inFile != null && _reader != null)
            {
                // The reader is at offset 0 here because the constructor rewound it.
                _fileVersion = (uint)IPAddress.NetworkToHostOrder(_reader.ReadInt32());

                switch (_fileVersion)
                {
                    case 2:

                        // After the version come a 2-byte start_freq, a 2-byte step that is
                        // multiplied by 1000 into freq_step, and two 4-byte values, all
                        // big-endian.
                        UInt16 start_freq = (UInt16)IPAddress.NetworkToHostOrder(_reader.ReadInt16());
                        UInt32 freq_step = (UInt32)((UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt16()) * 1000);
                        uint start_time = (UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt32());
                        uint stop_time = (UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt32());

                        // Samples per record. For example, start_time 2400, stop_time 2483 and a
                        // raw step of 1 give (83 / 1) + 1 = 84. A raw step of 0 makes this
                        // division throw, and the cast keeps only the low 16 bits.
                        UInt16 original_num_amps = (UInt16)(((stop_time-start_time) / (freq_step / 1000)) + 1);
                        
                        UInt16 num_amps = original_num_amps;

                        bool isThirdByteSame;

                        // Checks the record width: after reading one byte at 8816, skipping n + 7
                        // lands at 8816 + n + 8. That is where the second record starts if each
                        // record is 8 timestamp bytes plus n samples, so its first byte should
                        // equal the first record's first byte.
                        _inFile.Seek(V2_NUM_BYTES_IN_HEADER, SeekOrigin.Begin);
                        byte firstAmp = _reader.ReadByte();
                        _inFile.Seek(original_num_amps + 7, SeekOrigin.Current);
                        isThirdByteSame = (firstAmp == _reader.ReadByte());

                        // If that byte differs, the next byte (8816 + n + 9) is tried. A match
                        // means records hold n + 1 samples, so n + 1 are read per record but n - 1
                        // are written, e.g. 85 read and 83 written for n = 84.
                        if (!isThirdByteSame)
                        {
                            isThirdByteSame = _reader.ReadByte() == firstAmp;
                            if (isThirdByteSame)
                            {
                                num_amps = (UInt16)(original_num_amps - 1);
                                original_num_amps++;
                            }
                        }

                        _inFile.Seek(V2_NUM_BYTES_IN_HEADER, SeekOrigin.Begin);

                        // V3 header
                        _writer.Write((UInt32)IPAddress.HostToNetworkOrder((int)3));                 // file version
                        // Each value is byte-swapped by HostToNetworkOrder before BinaryWriter
                        // writes it little-endian, so on a little-endian host the fields land
                        // big-endian. freq_step is written as 4 bytes although it was read as 2.
                        _writer.Write((UInt16)IPAddress.HostToNetworkOrder((short)start_freq));      // start freq (Mhz)
                        _writer.Write((UInt32)IPAddress.HostToNetworkOrder((int)start_time));        // first record: sec since epoch (UTC)
                        _writer.Write((UInt32)IPAddress.HostToNetworkOrder((int)freq_step));         // freq step Khz
                        _writer.Write((UInt16)IPAddress.HostToNetworkOrder((short)num_amps));        // num amplitudes per interval
                        
                        // amps holds one input record, prevAmps the last record written by the
                        // table path (all zero at first), and newAmps the num_amps samples written
                        // out.
                        byte[] amps = new byte[original_num_amps];
                        byte[] prevAmps = new byte[original_num_amps];
                        byte[] newAmps = new byte[(int)num_amps];

						DateTime prevTime = DateTime.MinValue;
                        uint prevTimeSec = 0;
                        uint prevTimeUsec = 0;
                        uint timeSec = 0;
                        uint timeUsec = 0;

                        bool differentAmps = false;

                        _inFile.Seek(V2_NUM_BYTES_IN_HEADER, SeekOrigin.Begin);
                        // minAmp starts at 0 and maxAmp at -130, so minAmp can never end above 0.
                        // A recording with no records keeps these values, fails the range test
                        // below and takes the table path.
                        int minAmp = 0;
                        int maxAmp = -130;
                        bool formatOk = false;
                        bool copyFailed = false;
                        
                        // First pass: finds the lowest and highest signed sample across all
                        // records without writing anything. The reader is never null here, so the
                        // loop ends only through a break.
                        while (_reader != null)
                        {
                            try
                            {
                                // Only the microseconds field is read here; any nonzero value sets
                                // formatOk.
                                _inFile.Position = _inFile.Position + 4; // skip seconds -- timestamps get bogged down

                                // Setting Position past the end is allowed; landing beyond it
                                // after the skip means the previous record ended exactly at the
                                // end of the file.
                                if (_inFile.Position > _inFile.Length )
                                {
                                    break;
                                }

                                timeUsec = _reader.ReadUInt32();

                                if (timeUsec != 0U)
                                {
                                    formatOk = true;
                                }
                                
                                amps = _reader.ReadBytes(original_num_amps);

                                for (int i = 0; i < original_num_amps; i++)
                                {
                                    // Samples are read as signed bytes, e.g. 0xA6 counts as -90.
                                    if ((sbyte)amps[i] < minAmp ) minAmp = (sbyte)amps[i];
                                    if ((sbyte)amps[i] > maxAmp ) maxAmp = (sbyte)amps[i];
                                }
                            }
                            catch (Exception e)
                            {
                                // A short last record makes ReadUInt32 or the sample loop throw.
                                // That ends the scan without marking the copy failed, and samples
                                // already seen still count toward the range.
                                HandleException(ModuleName + ":" + MethodInfo.GetCurrentMethod(), e);
                                break;
                            }
                        }

                        // Samples outside -97..-51 are stored as a linear offset from the minimum
                        // at 1 dB resolution instead of through the table.
                        if (minAmp < -97 || maxAmp > -51)
                        {
                            if (!formatOk || minAmp < -97 || maxAmp > -51)
                            {
                                // Linear header example: minAmp -110 and maxAmp -40 give range min
                                // -110000, resolution 1000 and 75 ranges (-40 - -110 + 5).
                                _writer.Write(IPAddress.HostToNetworkOrder((int) (minAmp * 1000)));                  // range min (in dBm X1000)
                                _writer.Write(IPAddress.HostToNetworkOrder((int) 1000));                     // range res (in dBm X1000)
                                _writer.Write((UInt16)IPAddress.HostToNetworkOrder((short) (maxAmp-minAmp+5)));      // num ranges
                                _writer.Write((ulong)IPAddress.HostToNetworkOrder(0L));                       // starting offset
                                _inFile.Seek(V2_NUM_BYTES_IN_HEADER, SeekOrigin.Begin);
                                // Copies every record with no deduplication, writing each kept
                                // sample as its offset above minAmp, so -110 becomes 0 and -40
                                // becomes 70.
                                while (_reader != null)
                                {
                                    try
                                    {
                                        // A last record cut short ends the copy as the end of the file does.
                                        if (_inFile.Position + 8 + original_num_amps > _inFile.Length) break;
                                                       
                                        timeSec = _reader.ReadUInt32();
                                        timeUsec = _reader.ReadUInt32();
                                        
                                        prevTimeSec = (uint)IPAddress.NetworkToHostOrder((int)timeSec);
                                        prevTimeUsec = (uint)IPAddress.NetworkToHostOrder((int)timeUsec);
                                        DateTime epoch = SweepData.Epoch;
                                        prevTime = epoch.AddSeconds((double)prevTimeSec).AddMilliseconds((double)(prevTimeUsec / 1000));

                                        amps = _reader.ReadBytes(original_num_amps);

                                        // The timestamp words are written back exactly as read, so
                                        // their bytes reach the output unchanged.
                                        _writer.Write(timeSec);
                                        _writer.Write(timeUsec);
                                        for (int i = 0; i < (int)num_amps; i++)
                                        {
                                            newAmps[i] = (byte)((sbyte)amps[i] - minAmp);
                                        }
                                        _writer.Write(newAmps);

                                        if (amps.Length != original_num_amps)
                                        {
                                            break;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        // Unlike a failure in the first pass, a failure while
                                        // copying sets copyFailed, which stops the input from
                                        // being replaced.
                                        HandleException(ModuleName + ":" + MethodInfo.GetCurrentMethod(), e);
                                        copyFailed = true;
                                        break;
                                    }
                                }

                                // Jumps past the table path to the offset patch shared by both
                                // paths.
                                goto skip;
                            }
                        }

                        byte[] table = new byte[47]; // from results of original -97 to max of -50

                        //Fill unknown space with 0s
                        table[00] = 0x00;
                        table[01] = 0x00;
                        table[02] = 0x01;
                        table[03] = 0x02;
                        table[04] = 0x03;
                        table[05] = 0x00;
                        table[06] = 0x04;
                        table[07] = 0x00;
                        table[08] = 0x05;
                        table[09] = 0x06;
                        table[10] = 0x07;
                        table[11] = 0x00;
                        table[12] = 0x08;
                        table[13] = 0x00;
                        table[14] = 0x09;
                        table[15] = 0x0a;
                        table[16] = 0x0b;
                        table[17] = 0x00;
                        table[18] = 0x0c;
                        table[19] = 0x00;
                        table[20] = 0x0d;
                        table[21] = 0x0e;
                        table[22] = 0x0f;
                        table[23] = 0x00;
                        table[24] = 0x10;
                        table[25] = 0x00;
                        table[26] = 0x11;
                        table[27] = 0x12;
                        table[28] = 0x13;
                        table[29] = 0x00;
                        table[30] = 0x14;
                        table[31] = 0x00;
                        table[32] = 0x15;
                        table[33] = 0x16;
                        table[34] = 0x17;
                        table[35] = 0x00;
                        table[36] = 0x18;
                        table[37] = 0x00;
                        table[38] = 0x19;
                        table[39] = 0x1a;
                        table[40] = 0x1b;
                        table[41] = 0x00;
                        table[42] = 0x1c;
                        table[43] = 0x00;
                        table[44] = 0x1d;
                        table[45] = 0x1e;
                        table[46] = 0x1f;

                        // Written only when every sample lay in -97..-51. These four fields take
                        // the same 18 bytes as the linear header, so the starting-offset field
                        // stays at byte 26.
                        _writer.Write(IPAddress.HostToNetworkOrder(-97000));    // range min (in dBm X1000)
                        _writer.Write(IPAddress.HostToNetworkOrder(1500));      // range res (in dBm X1000)
                        _writer.Write((UInt16)IPAddress.HostToNetworkOrder((short)34));             // num ranges
                        _writer.Write((ulong)IPAddress.HostToNetworkOrder(0L));  // starting offset                        
                        _inFile.Seek(V2_NUM_BYTES_IN_HEADER, SeekOrigin.Begin);

                        // Second pass for the table path. It uses the same end-of-file test as the
                        // linear copy but skips records that repeat the last written one.
                        while (_reader != null)
                        {
                            try
                            {
                                if (_inFile.Position + 8 + original_num_amps > _inFile.Length) break;

                                timeSec = _reader.ReadUInt32();
                                timeUsec = _reader.ReadUInt32();

                                prevTimeSec = (uint)IPAddress.NetworkToHostOrder((int)timeSec);
                                prevTimeUsec = (uint)IPAddress.NetworkToHostOrder((int)timeUsec);
                                DateTime epoch = SweepData.Epoch;
                                prevTime = epoch.AddSeconds((double)prevTimeSec).AddMilliseconds((double)(prevTimeUsec / 1000));

                                amps = _reader.ReadBytes(original_num_amps);

                                differentAmps = false;

                                // Only the first five samples decide whether a record is new.
                                // Since prevAmps starts zeroed, the first record is written unless
                                // its first five bytes are all 0. With fewer than five samples per
                                // record this indexing throws, which fails the copy.
                                for (int i = 0; i < 5; i++)
                                {
                                    if (amps[i] != prevAmps[i])
                                    {
                                        differentAmps = true;
                                        break;
                                    }
                                }

                                if (differentAmps)
                                {
                                    // prevAmps tracks the last record written, not the last one
                                    // read.
                                    for (int i = 0; i < original_num_amps; i++)
                                    {
                                        prevAmps[i] = amps[i];
                                    }

                                    _writer.Write(timeSec);
                                    _writer.Write(timeUsec); 
                                    for (int i = 0; i < (int)num_amps; i++)
                                    {                                        
                                        // Every sample here lies in -97..-51, since a recording with
                                        // any other sample took the linear path above.
                                        newAmps[i] = table[(sbyte)amps[i] + 97];

                                        if (newAmps[i] > 31)
                                        {
                                            newAmps[i] = 31;
                                        }
                                    }
                                    _writer.Write(newAmps);
                                }
                                
                                if (amps.Length != original_num_amps)
                                {
                                    break;
                                }
                            }
                            catch (Exception e)
                            {
                                HandleException(ModuleName + ":" + MethodInfo.GetCurrentMethod(), e);
                                copyFailed = true;
                                break;
                            }
                        }
// Both paths meet here. The output length after the last record is written big-endian into the
// starting-offset field at byte 26, and then every stream is closed.
skip: 
                        long pos = _outFile.Position;
                        _outFile.Seek(V3_FIRST_BOOKMARK_POS_INDEX, SeekOrigin.Begin);
                        _writer.Write((ulong)IPAddress.HostToNetworkOrder(pos));
                        Close();
                        // On a failed copy the input stays as it was, and the partial .tmp file is
                        // left on disk.
                        if (copyFailed)
                        {
                            return false;
                        }
                        
                        // The input is deleted before the move because MoveTo does not overwrite
                        // an existing file. Without a backup, the version-2 data is gone once this
                        // succeeds.
                        FileInfo inFileInfo = new FileInfo(_inFileName);
                        inFileInfo.Delete();
                       
                        FileInfo outFileInfo = new FileInfo(_outFileName);                        
                        outFileInfo.MoveTo(_inFileName);

                        return true;
                        
                    // Any version other than 2 returns false. The .tmp file has already been
                    // created, and the streams stay open until Close is called.
                    default:
                        return false;
                }
            }
            return false;
        }

		/// <summary>
		/// Closes whichever readers, writers and streams exist; Update calls it on the version-2
		/// path before replacing the input.
		/// </summary>
		public void Close()
        {
            if (_reader != null)
            {
                _reader.Close();
            }

            if (_inFile != null)
            {
                _inFile.Close();
            }

            if (_writer != null)
            {
                _writer.Close();
            }

            if (_outFile != null)
            {
                _outFile.Close();
            }
        }

        public string inFileName
        {
            get { return _inFileName; }
        }

        public string backupFileName
        {
            get { return _backupFileName; }
            set
            {
                // Uses the same rule as the constructor: a value equal to inFileName clears the
                // backup, so Update skips the copy.
                if (value != inFileName)
                {
                    _backupFileName = value;
                    return;
                }
                _backupFileName = null;
               
            }
        }

        /// <summary>
        /// Version word read by the constructor and read again by Update from the same offset.
        /// </summary>
        public uint fileVersion
        {
            get
            {
                return _fileVersion;
            }
        }

        /// <summary>
        /// Second header word, read once by the constructor.
        /// </summary>
        public UInt16 deviceVersion
        {
            get
            {
                return _deviceVersion;
            }
        }

        /// <summary>
        /// Builds a localized text from the exception message, the module name and the name of the
        /// method that threw.
        /// </summary>
        public static void HandleException(string moduleName, Exception e)
        {
            string s = Localizer.GetString("Exception") + e.Message + Environment.NewLine;
            s += Localizer.GetString("Module") + moduleName + Environment.NewLine;
            s += Localizer.GetString("Method") + e.TargetSite.Name;

            string s1 = Localizer.GetString("UnexpectedException");
        }
    }
}
