/*
 * Copies a time window of a binary sweep recording into a new file. SaveRecording reads the
 * big-endian header to get the byte length of each sweep and the end-of-data offset, and copies
 * the 34-byte header unchanged. It then skips sweeps stamped before the start time and copies
 * timestamped sweeps until one passes the end time or the data runs out. Finally it patches the
 * header's end-of-data field with where the sweep data ends in the copy, and appends a note chunk
 * for each note inside the window. Open and IO errors show a message box and return false.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using System.Windows.Forms;
using RalnoVan.Core.IO;

namespace Chanalyzer
{
    class RecordingExporter
    {
        private string _inputFileName;
        private string _outputFileName;
        private DateTime _startTime = DateTime.MinValue;
        private DateTime _endTime = DateTime.MaxValue;
        private NoteCollection _notes;

        /// <summary>
        /// Header fields of 4+2+4+4+2+4+4+2 bytes, then an 8-byte end-of-data offset, total 34
        /// bytes.
        /// </summary>
        private const int HEADER_LENGTH = 34;
        /// <summary>
        /// Byte offset of the 8-byte end-of-data field, which is the sum of the 26 bytes of fields
        /// before it.
        /// </summary>
        private const int FIRST_BOOKMARK_POS_INDEX = 26;

        internal RecordingExporter(string inputFile, string outputFile, DateTime startTime, DateTime endTime, NoteCollection notes)
        {
            _inputFileName = inputFile;
            _outputFileName = outputFile;
            _startTime = startTime;
            _endTime = endTime;
            _notes = notes;
        }

        internal DateTime startTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        internal DateTime endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        internal NoteCollection notes
        {
            get { return _notes; }
            set { _notes = value; }
        }

        ///<summary>
        /// Saves the chosen time range of the recording, with its notes, to the output file
        ///</summary>
        /// <returns>Returns True if the given recording was saved successfully.
        /// Returns False if there was an error and the file was not saved.</returns>
        internal bool SaveRecording()
        {
            ushort sweepLength;
            long eofPosition;
            DateTime date;
            uint secs, microsecs;
            FileStream outputStream = null;
            FileStream inputStream = null;

            long dataSampleBytesPosition = 0;   //stores the position in the output file of where the sweepdata ends
            BinaryReader binaryReader = null;
            try
            {
                // ReadWrite and Delete sharing let the export read a recording that another handle
                // still holds open.
                inputStream = new FileStream(_inputFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
                binaryReader = new BinaryReader(inputStream);
                // FileMode.Create replaces any existing output file.
                outputStream = new FileStream(_outputFileName, FileMode.Create, FileAccess.Write, FileShare.None);
            }
            catch(Exception e)
            {
                Console.WriteLine("Error: {0} - {1}", e.Message, e.StackTrace);
                MessageBox.Show(Localizer.GetString("UnableToSaveFile"), Localizer.GetString("Error"));
                // If the output cannot be created, the input that was already opened is closed
                // before returning false.
                if(inputStream != null)
                {
                    inputStream.Close();
                }
                if(binaryReader != null)
                {
                    binaryReader.Close();
                }
                return false;
            }
            BinaryWriter binaryWriter = new BinaryWriter(outputStream);

            try
            {
                // Every header field is stored big-endian; sweepLength and eofPosition drive the
                // copy below.
                int channelBase = IPAddress.NetworkToHostOrder((int)binaryReader.ReadUInt32());
                short protocolVersion = IPAddress.NetworkToHostOrder((short)binaryReader.ReadUInt16());
                int segmentDwordSize = IPAddress.NetworkToHostOrder((int)binaryReader.ReadUInt32());
                int dataSampleDwordSize = IPAddress.NetworkToHostOrder((int)binaryReader.ReadUInt32());
                // Byte length of one sweep's data, not counting its 8-byte timestamp.
                sweepLength = (ushort)IPAddress.NetworkToHostOrder((short)binaryReader.ReadUInt16());
                float minAmplitude = IPAddress.NetworkToHostOrder(binaryReader.ReadInt32()) / 1000.0f;
                float maxAmplitude = IPAddress.NetworkToHostOrder(binaryReader.ReadInt32()) / 1000.0f;
                IPAddress.NetworkToHostOrder((short)binaryReader.ReadUInt16());
                eofPosition = IPAddress.NetworkToHostOrder(binaryReader.ReadInt64());

                // An end offset smaller than the header is treated as unset, and the whole input
                // length is used instead.
                if(eofPosition < HEADER_LENGTH)
                {
                    eofPosition = inputStream.Length;
                }
                // Rewinds to copy the header bytes as they are; afterwards the reader sits at the
                // first sweep's timestamp.
                inputStream.Position = 0;
                byte[] headerBytes = binaryReader.ReadBytes(HEADER_LENGTH);
                binaryWriter.Write(headerBytes);
                // Until a sweep is written, the end of sweep data in the output is just after the
                // header.
                dataSampleBytesPosition = outputStream.Position;

                // Each sweep record holds big-endian seconds and microseconds since
                // SweepData.Epoch, followed by sweepLength data bytes. Microseconds are cut to
                // whole milliseconds: 123456 gives 123 ms.
                secs = binaryReader.ReadUInt32();
                microsecs = binaryReader.ReadUInt32();
                uint hostsecs = (uint)IPAddress.NetworkToHostOrder((int)secs);
                uint hostmicrosecs = (uint)IPAddress.NetworkToHostOrder((int)microsecs);
                date = SweepData.Epoch.AddSeconds((double)hostsecs).AddMilliseconds(hostmicrosecs / 1000);

                // These two loops make sure the the exported segment falls within the chosen
                // time frame. The first loop takes us to the first segment that is after
                // the start time. The second loop writes all the data points in the given
                // data frame to the output file until the end time is reached.
                while(inputStream.Position < eofPosition && date < _startTime )
                {
                    // Skips the data bytes to reach the next timestamp.
                    inputStream.Position += sweepLength;
                    secs = binaryReader.ReadUInt32();
                    microsecs = binaryReader.ReadUInt32();
                    hostsecs = (uint)IPAddress.NetworkToHostOrder((int)secs);
                    hostmicrosecs = (uint)IPAddress.NetworkToHostOrder((int)microsecs);
                    date = SweepData.Epoch.AddSeconds((double)hostsecs).AddMilliseconds(hostmicrosecs / 1000);
                }
                // Shifts the end time by how far the first kept sweep lies past the start time.
                // Example: start 10:00:00, first kept sweep 10:00:02, end 10:05:00 becomes
                // 10:05:02. The note filter below uses the shifted end.
                _endTime += date - _startTime;
                while(inputStream.Position < eofPosition)
                {
                    // Timestamps are written back in their raw file byte order, so no conversion
                    // is needed.
                    byte[] dataSampleBytes = binaryReader.ReadBytes((int)sweepLength);
                    binaryWriter.Write(secs);
                    binaryWriter.Write(microsecs);
                    binaryWriter.Write(dataSampleBytes);
                    dataSampleBytesPosition = outputStream.Position;
                    // The sweep stamped past the end time is still written before stopping. The
                    // loop also stops once less than a full sweep plus its 8-byte timestamp
                    // remains in the input.
                    if(date > _endTime || inputStream.Position > (inputStream.Length - (long)sweepLength - 8))
                        break;
                    secs = binaryReader.ReadUInt32();
                    microsecs = binaryReader.ReadUInt32();
                    hostsecs = (uint)IPAddress.NetworkToHostOrder((int)secs);
                    hostmicrosecs = (uint)IPAddress.NetworkToHostOrder((int)microsecs);
                    date = SweepData.Epoch.AddSeconds((double)hostsecs).AddMilliseconds(hostmicrosecs / 1000);
                }

                // Update the position of the start of SweepData in the output file
                outputStream.Position = FIRST_BOOKMARK_POS_INDEX;
                // The field at offset 26 now holds, big-endian, where the copied sweep data ends
                // in the output.
                binaryWriter.Write(IPAddress.HostToNetworkOrder(dataSampleBytesPosition));
                // Returns to the end of the sweep data, where the note chunks are appended.
                outputStream.Position = dataSampleBytesPosition;

                // Bookmarks as backwards-compatible, optional chunk at the end of the file:
                if(_notes != null)
                {
                    foreach(Note note in _notes)
                    {
                        // Both bounds are inclusive and use the shifted end time.
                        if(note.TimeStamp >= _startTime && note.TimeStamp <= _endTime)
                        {
                            // Each chunk is a type byte 1, a big-endian 16-bit size equal to the
                            // character count plus 8, big-endian seconds and microseconds, then
                            // the description characters in the writer's encoding (UTF-8 by
                            // default). Example: a 5-character note gets size 13.
                            char[] descriptionChars = note.Description.ToCharArray();
                            binaryWriter.Write((byte)0x01);   //type
                            binaryWriter.Write((ushort)IPAddress.HostToNetworkOrder((short)(descriptionChars.Length + 8)));  //size
                            TimeSpan ts = (note.TimeStamp - SweepData.Epoch);
                            binaryWriter.Write((uint)IPAddress.HostToNetworkOrder((int)ts.TotalSeconds)); //time stamp secs
                            // Microseconds come only from the millisecond part of the span, so the
                            // last three digits are always zero.
                            binaryWriter.Write((uint)IPAddress.HostToNetworkOrder(ts.Milliseconds * 1000));                              //time stamp microsecs
                            binaryWriter.Write(note.Description.ToCharArray());
                        }

                    }
                }
            }
            catch (System.IO.IOException e)
            {
                // Only IOException is caught here; any other exception propagates once the finally
                // block has closed the streams.
                Console.WriteLine("Error: {0} - {1}", e.Message, e.StackTrace);
                MessageBox.Show(Localizer.GetString("UnableToSaveFile"), Localizer.GetString("Error"));
                return false;
            }
            finally
            {
                // Runs both on success and on IOException, closing the readers, writers and
                // streams.
                binaryReader.Close();
                inputStream.Close();
                binaryWriter.Close();
                outputStream.Close();
            }
            return true;
        }
    }
}
