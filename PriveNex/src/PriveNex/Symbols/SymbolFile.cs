/*
 * Packs symbols for exchange as named, categorised blobs of their gzip-compressed serialized form,
 * and moves them between such packs and the desktop symbol library. SymbolFile keeps the
 * compressed bytes privately: it compresses on every File set, decompresses on every get, and
 * serializes the compressed bytes as they are. SymbolZip imports a pack into a new smart-loading
 * library, giving each symbol an index entry with a fresh GUID file name and a 32 by 32 icon. It
 * also exports the desktop library either as one pack or as one pack file per category.
 */
using System;
using System.IO.Compression;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using System.IO;

namespace PriveNex.Symbols
{
    [Serializable]
    public class SymbolFile : ISerializable
    {
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _Category;
        public string Category
        {
            get { return _Category; }
            set { _Category = value; }
        }

        private byte[] _File;
        /// <summary>
        /// Each read returns a newly decompressed array, so the decompression runs on every access.
        /// </summary>
        public byte[] File
        {
            get { return Decompress(_File); }
            set { _File = Compress(value); }
        }

        /// <summary>
        /// Serializes the symbol into memory, rewinds, reads the whole stream into an array and
        /// stores it compressed through File.
        /// </summary>
        public SymbolFile(String name, String category, Symbol symbol)
        {
            Name = name;
            Category = category;
            MemoryStream stream = new MemoryStream();
            Serialization.Serialize(symbol, stream);
            stream.Position = 0;

            byte[] tempFile = new byte[stream.Length];
            stream.Read(tempFile, 0, Convert.ToInt32(stream.Length));
            File = tempFile;
        }

        /// <summary>
        /// The given bytes are treated as uncompressed serialized data and are compressed on the
        /// way in.
        /// </summary>
        public SymbolFile(String name, String category, byte[] symbol)
        {
            Name = name;
            Category = category;
            File = symbol;
        }

        public SymbolFile(SerializationInfo info, StreamingContext context)
        {
            Name = info.GetString("Name");
            Category = info.GetString("Category");            
            // Assigned to the field directly because the stored bytes are already compressed;
            // going through File would compress them a second time.
            _File = (byte[])info.GetValue("File", typeof(byte[]));
        }

        public static byte[] Compress(byte[] buffer)
        {
            MemoryStream gzStream = new MemoryStream();
            // leaveOpen is true so the memory stream survives gz.Close, which writes out the
            // remaining compressed data; reading before the close would miss it.
            GZipStream gz = new GZipStream(gzStream, CompressionMode.Compress, true);
            gz.Write(buffer, 0, buffer.Length);
            gz.Close();
            gzStream.Position = 0;

            byte[] gzBuffer = new byte[gzStream.Length];
            gzStream.Read(gzBuffer, 0, gzBuffer.Length);
            return gzBuffer;
        }

        public static byte[] Decompress(byte[] gzBuffer)
        {
            MemoryStream buffer = new MemoryStream();
            buffer.Write(gzBuffer, 0, gzBuffer.Length);

            // Compress writes no length in front, so the data is read to its end.
            MemoryStream decompressedBuffer = new MemoryStream();

            buffer.Position = 0;
            GZipStream gz = new GZipStream(buffer, CompressionMode.Decompress);
            // Copies until the gzip stream reports its end, since no length is stored.
            gz.CopyTo(decompressedBuffer);
            return decompressedBuffer.ToArray();
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Name", Name);
            info.AddValue("Category", Category);
            // Stores the compressed field, which the serialization constructor reads back
            // unchanged.
            info.AddValue("File", _File, typeof(byte[]));
        }
    }

    [Serializable]
    public class SymbolZip : List<SymbolFile>
    {
        public static ApplicationSettings.SmartLoadingSymbolLibrary ImportSymbols(SymbolZip symbols, System.ComponentModel.BackgroundWorker backgroundWorker, string baseUrl)
        {
            // Each symbol in the pack adds one entry to this library's index, in pack order.
            ApplicationSettings.SmartLoadingSymbolLibrary result = new ApplicationSettings.SmartLoadingSymbolLibrary(baseUrl);

            RSLogging.Log("Importing Zip Symbols");
            foreach (SymbolFile symbolFile in symbols)
            {
                // Progress is reported with percent 0 and this message as the user state; the
                // position shown is 1-based.
                String message = "Importing Symbol (" + (symbols.IndexOf(symbolFile) + 1) + " of " + symbols.Count + "): " + symbolFile.Category + @"\" + symbolFile.Name;
                if (backgroundWorker != null) backgroundWorker.ReportProgress(0, message);
                RSLogging.Log(message);
                using (MemoryStream symbolStream = new MemoryStream())
                {
                    symbolStream.Write(symbolFile.File, 0, symbolFile.File.Length);
                    symbolStream.Position = 0;
                    Symbol symbol = (Symbol)Serialization.Deserialize(symbolStream);
                    symbolStream.Close();
                    SymbolIndexEntry symbolIndexEntry = new SymbolIndexEntry();
                    // A new GUID names each entry's file, so importing the same symbol twice gives
                    // two separate entries.
                    symbolIndexEntry.FileName = Guid.NewGuid().ToString();
                    symbolIndexEntry.BaseUrl = baseUrl;
                    symbolIndexEntry.Name = symbolFile.Name;
                    symbolIndexEntry.Category = symbolFile.Category;
                    symbolIndexEntry.Symbol = symbol;
                    // The icon is rendered at 32 by 32 from the deserialized symbol.
                    symbolIndexEntry.SetIcon(symbol.ToBitmap(32, 32));
                    result.index.Add(symbolIndexEntry);
                }
            }
            RSLogging.Log("Importing Zip Symbols Complete. Current size: " + result.index.Count);
            return result;
        }


        /// <summary>
        /// Collects every symbol of every desktop category into one pack, using each symbol's raw
        /// bytes as read from disk.
        /// </summary>
        public static SymbolZip ExportSymbols(System.ComponentModel.BackgroundWorker backgroundWorker)
        {
            SymbolZip result = new SymbolZip();
            foreach (ApplicationSettings.SmartLoadingSymbolLibrary.NameAndCount category in ApplicationSettings.DesktopSymbols.GetCategoryNamesAndCounts())
            {
                if (backgroundWorker != null) backgroundWorker.ReportProgress(0, "Saving Category: " + category);
                List<SymbolIndexEntry> symbolNames = ApplicationSettings.DesktopSymbols.GetSymbols(category.Name);
                foreach (SymbolIndexEntry symbol in symbolNames)
                {
                    if (backgroundWorker != null) backgroundWorker.ReportProgress(0, "Saving Symbol: " + symbol.Name + @"\" + symbol.Category);
                    // The raw bytes go through the byte-array constructor, which compresses them.
                    result.Add(new SymbolFile(symbol.Name, symbol.Category, symbol.ReadSymbolDataFromDiskRaw()));
                }
            }
            return result;
        }

        /// <summary>
        /// Writes a separate pack per category into the directory, each named from the category
        /// with an .rsf extension.
        /// </summary>
        public static void ExportSymbolsToDirectory(System.ComponentModel.BackgroundWorker backgroundWorker, string directory)
        {
            foreach (ApplicationSettings.SmartLoadingSymbolLibrary.NameAndCount category in ApplicationSettings.DesktopSymbols.GetCategoryNamesAndCounts())
            {
                if (backgroundWorker != null) backgroundWorker.ReportProgress(0, "Saving Category: " + category.Name);

                SymbolZip symbols = new SymbolZip();
                List<SymbolIndexEntry> symbolNames = ApplicationSettings.DesktopSymbols.GetSymbols(category.Name);
                foreach (SymbolIndexEntry symbol in symbolNames)
                {
                    if (backgroundWorker != null) backgroundWorker.ReportProgress(0, "Saving Symbol: " + symbol.Name + @"\" + symbol.Category);
                    symbols.Add(new SymbolFile(symbol.Name, symbol.Category, symbol.ReadSymbolDataFromDiskRaw()));
                }
                Serialization.Serialize(symbols, System.IO.Path.Combine(directory, category + ".rsf"));
            }
        }
    }
}
