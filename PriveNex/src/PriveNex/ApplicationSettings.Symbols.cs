using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using PriveNex.Symbols;

namespace PriveNex
{
    /// <summary>
    /// The symbol libraries: the desktop one (SymbolLibraryDir in the settings) and those imported
    /// from a web address, each kept in its own folder as an index and one file per symbol and icon.
    /// </summary>
    public static partial class ApplicationSettings
    {
        private static SmartLoadingSymbolLibrary desktopSymbols;

        /// <summary>
        /// The library the symbol list shows: the desktop library, or the one last imported.
        /// </summary>
        public static SmartLoadingSymbolLibrary DesktopSymbols
        {
            get
            {
                if (desktopSymbols == null)
                {
                    desktopSymbols = SmartLoadingSymbolLibrary.Load(null);
                }
                return desktopSymbols;
            }
            set { desktopSymbols = value; }
        }

        /// <summary>
        /// Downloads a symbol file (a SymbolZip, as ".rsf" files hold) and makes it the library
        /// shown. A file the same as the one last downloaded from url is read from disk instead of
        /// being imported again.
        /// </summary>
        public static SmartLoadingSymbolLibrary ImportSymbolsFromUrl(string url, BackgroundWorker worker)
        {
            if (worker != null) worker.ReportProgress(0, "Downloading symbols...");
            byte[] data;
            using (WebClient client = new WebClient())
            {
                data = client.DownloadData(url);
            }
            byte[] hash;
            using (MD5 md5 = MD5.Create())
            {
                hash = md5.ComputeHash(data);
            }
            byte[] lastHash = AppData.GetWebHash(url);
            SmartLoadingSymbolLibrary library;
            if (lastHash != null && lastHash.SequenceEqual(hash))
            {
                library = SmartLoadingSymbolLibrary.Load(url);
            }
            else
            {
                library = SymbolZip.ImportSymbols((SymbolZip)Serialization.Deserialize(new MemoryStream(data)), worker, url);
                library.Save();
                AppData.SetAppDataObject(Path.Combine(AppData.GetRootSymbolsFolder(url), "Hash"), hash, null, true);
            }
            DesktopSymbols = library;
            return library;
        }

        /// <summary>
        /// The bytes of a settings file, folder being below the settings folder or a full path.
        /// </summary>
        public static byte[] GetRaw(string file, string folder)
        {
            return AppData.GetRaw(file, folder);
        }

        public static void DeleteAppSetting(string file, string folder)
        {
            AppData.Delete(file, folder);
        }

        /// <summary>
        /// A symbol library whose index is read at once and whose symbols are read from disk when
        /// used.
        /// </summary>
        public class SmartLoadingSymbolLibrary
        {
            private const string IndexFileName = "Index";
            private readonly string baseUrl;
            internal SymbolIndex index = new SymbolIndex();

            /// <summary>
            /// An empty library for the symbols of baseUrl (null: the desktop library).
            /// </summary>
            public SmartLoadingSymbolLibrary(string baseUrl)
            {
                this.baseUrl = baseUrl;
            }

            /// <summary>
            /// The library kept on disk for baseUrl; empty when there is none.
            /// </summary>
            internal static SmartLoadingSymbolLibrary Load(string baseUrl)
            {
                SmartLoadingSymbolLibrary library = new SmartLoadingSymbolLibrary(baseUrl);
                SymbolIndex stored = AppData.Get(IndexFileName, GetRootFoler(baseUrl)) as SymbolIndex;
                if (stored != null)
                {
                    library.index = stored;
                }
                return library;
            }

            /// <summary>
            /// Writes the symbols read in, with their icons, and the index to the library's folder.
            /// </summary>
            internal void Save()
            {
                string folder = GetRootFoler(baseUrl);
                foreach (SymbolIndexEntry entry in index)
                {
                    if (entry.Symbol != null)
                    {
                        AppData.SetAppDataObject(entry.FileName, entry.Symbol, folder);
                        AppData.SetAppDataObject(entry.FileName + "_icon", entry.Icon, folder);
                    }
                }
                AppData.SetAppDataObject(IndexFileName, index, folder);
            }

            public List<NameAndCount> GetCategoryNamesAndCounts()
            {
                return index.GroupBy(e => e.Category).OrderBy(g => g.Key)
                    .Select(g => new NameAndCount { Name = g.Key, Count = g.Count() }).ToList();
            }

            public List<SymbolIndexEntry> GetSymbols(string category)
            {
                List<SymbolIndexEntry> symbols = index.Where(e => e.Category == category).ToList();
                symbols.Sort();
                return symbols;
            }

            /// <summary>
            /// The folder of the symbols of baseUrl (null: the desktop library).
            /// </summary>
            public static string GetRootFoler(string baseUrl)
            {
                return AppData.GetRootSymbolsFolder(baseUrl);
            }

            public static string GetRootFolder_deprecated(string baseUrl)
            {
                return GetRootFoler(baseUrl);
            }

            /// <summary>
            /// A category and the number of symbols in it; it reads as its name (the symbol
            /// list loads the category it shows by that).
            /// </summary>
            public class NameAndCount
            {
                public string Name;
                public int Count;

                public override string ToString()
                {
                    return Name;
                }
            }

            public class SymbolIndexFileName
            {
                public string Name;
                public string Folder;
            }
        }
    }
}
