/*
 * Describes one stored symbol by its name, category and storage file name, with BaseUrl choosing
 * the root folder that the symbol, its raw bytes and its icon are read from or deleted from. The
 * symbol and icon live in non-serialized fields, so serializing a SymbolIndex (a plain list of
 * entries) keeps only the strings. The icon is then loaded lazily on first access, and CompareTo
 * orders entries by Name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

using PriveNex.Symbols;

namespace PriveNex
{
    [Serializable()]
    public class SymbolIndexEntry : IComparable
    {
        /// <summary>
        /// Not serialized, so after deserialization this is null until SetIcon is called or Icon
        /// reloads it from disk.
        /// </summary>
        [NonSerialized] Bitmap icon = null;

        public string Name = String.Empty;
        public string Category = String.Empty;

        internal string IsolatedStorageFileName = String.Empty;
        internal void SetIcon(Bitmap icon) { this.icon = icon; }

        internal string FileName
        {
            get { return IsolatedStorageFileName; }
            set { IsolatedStorageFileName = value; }
        }

        internal string BaseUrl { get; set; }

        [NonSerialized] Symbol symbol = null;

        internal Symbol Symbol
        {
            get { return symbol; }
            set {
                symbol = value;
            }
        }



        public Symbol ReadSymbolFromDisk()
        {
            Symbol symbol;

            // A null or empty FileName throws instead of attempting a read.
            if (FileName != String.Empty && FileName != null)
            {
                symbol = (Symbol)AppData.Get(FileName, ApplicationSettings.SmartLoadingSymbolLibrary.GetRootFoler(BaseUrl), false);
            }
            else
            {
                throw new Exception("Symbol ID is not set. Cannot load.");
            }

            return symbol;
        }




        public Bitmap ReadIconFromDisk()
        {
            string symbolsLibraryRootFolder = AppData.GetRootSymbolsFolder(BaseUrl);

            // The icon is stored beside the symbol under its file name plus "_icon", e.g. FileName
            // "abc" gives "abc_icon" in the root symbols folder.
            string fileName = System.IO.Path.Combine(symbolsLibraryRootFolder, FileName + "_icon");

            Bitmap icon = (Bitmap)AppData.Get(fileName, null, true);
            return icon;

        }


        internal ApplicationSettings.SmartLoadingSymbolLibrary.SymbolIndexFileName GetSymbolIndexEntryName()
        {
            if (BaseUrl == null)
            {
                return new ApplicationSettings.SmartLoadingSymbolLibrary.SymbolIndexFileName(){Name = this.FileName, Folder="SymbolLibraryDir"};
            }
            else
            {
                return new ApplicationSettings.SmartLoadingSymbolLibrary.SymbolIndexFileName() { Name = this.FileName, Folder = "Internet Settings\\" + BaseUrl.Replace('/', '_').Replace(':', '_') };
            }
        }

        public byte[] ReadSymbolDataFromDiskRaw()
        {
            

            if (FileName != String.Empty && FileName != null)
            {
                return ApplicationSettings.GetRaw(FileName, ApplicationSettings.SmartLoadingSymbolLibrary.GetRootFolder_deprecated(BaseUrl));
            }
            else
            {
                throw new Exception("Symbol ID is not set. Cannot load.");
            }
        }

        #region IComparable Members
        public Bitmap Icon
        {
            get
            {
                // Loaded once and cached, so later calls return the same Bitmap without touching
                // disk.
                if (icon == null) icon = ReadIconFromDisk();
                return icon;
            }
        }

        public int CompareTo(object obj)
        {
            // For null or a non-entry argument this entry is reported as sorting first.
            if (obj == null || !(obj is SymbolIndexEntry)) return -1;

            SymbolIndexEntry s = (SymbolIndexEntry)obj;
            // String.Compare treats a null Name as less than any non-null Name.
            return String.Compare(this.Name, s.Name);
        }

        internal void DeleteSymbolOnDisk()
        {
            ApplicationSettings.DeleteAppSetting(FileName, ApplicationSettings.SmartLoadingSymbolLibrary.GetRootFolder_deprecated(BaseUrl));
        }

        #endregion
    }


    [Serializable()]
    public class SymbolIndex : List<SymbolIndexEntry>
    {

    }
}
