/*
 * Stores and loads serialized objects as individual files under a per-user local application data
 * folder. The folder has a "Desktop Settings" area for general data and an "Internet Settings"
 * area for per-URL symbol folders. Callers pass either a file name with an optional subfolder,
 * which is resolved under the desktop area, or a full path; reads and deletes check that the
 * resolved path starts with the settings root. A list is saved as one file per element, named by
 * its index, and loaded back by reading every file in its folder. VerticalList is an ordered
 * key/value list with first-match lookup and deep-copy cloning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using System.Windows.Forms;
using System.IO;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace PriveNex
{
    /// <summary>
    /// To allow for "safer" versioning, VerticalList really should be inherited from a List, and not a List<VerticalListItem>
    /// This way, the [Serializable] framework can keep track of the object as a unit. It will still, however, not call the interface
    /// methods or even the default constructor.
    /// </summary>
    [Serializable]
    public class VerticalListItem
    {
        public string Key;
        public string Value;
		public VerticalListItem(string key, string value)
		{
			Key = key;
			Value = value;
		}
        public VerticalListItem(SerializationInfo info, StreamingContext context)
        {
        }
    }
    [Serializable]
    public class VerticalList : List<VerticalListItem>, ICloneable
    {
        /// <summary>
        /// Linear scan with ordinal string equality that returns the first item whose key matches.
        /// It throws when nothing matches, whereas GetValue returns null.
        /// </summary>
        internal VerticalListItem GetItem(string key)
        {
            foreach (VerticalListItem v in this)
            {
                if (v.Key == key)
                    return v;
            }
            throw new Exception("Key not found");
        }
        /// <summary>
        /// Returns null both when the key is absent and when the stored value is null, so callers
        /// cannot tell those two cases apart.
        /// </summary>
        public string GetValue(string key)
        {
            foreach (VerticalListItem v in this)
            {
                if (v.Key == key)
                    return v.Value;
            }
            return null;
        }
        internal VerticalList()
        {
        }
        /// <summary>
        /// Each item is rebuilt as a new VerticalListItem, so the copy shares no item objects with
        /// the source. A null source gives an empty list.
        /// </summary>
        internal VerticalList(VerticalList copyFrom)
        {
            if (copyFrom != null)
            {
                foreach (VerticalListItem v in copyFrom)
                {
                    Add(new VerticalListItem(v.Key, v.Value));
                }
            }
        }
        /// <summary>
        /// Changes the first item with a matching key in place; otherwise it appends a new item. If
        /// keys are duplicated, only the first is updated. Example: on an empty list,
        /// SetValue("a","1") adds one item, and a later SetValue("a","2") replaces that value while
        /// Count stays 1.
        /// </summary>
        public void SetValue(string key, string value)
        {
            VerticalListItem item;
            foreach (VerticalListItem v in this)
            {
                if (v.Key == key)
                {
                    v.Value = value;
                    return;
                }
            }
            item = new VerticalListItem(key, value);
            Add(item);
        }
        #region ICloneable Members

        /// <summary>
        /// Changing the Value of an item in the clone leaves the source list untouched, because the
        /// copy constructor creates new items.
        /// </summary>
        public object Clone()
        {
            return new VerticalList(this);
        }

        #endregion
    }
    internal static class AppData
    {
        /// <summary>
        /// Creating the directory first means a missing folder yields no items instead of an
        /// exception. Each file's deserialized object is appended, and empty files add null
        /// entries.
        /// </summary>
        internal static void LoadListFromAppData(string directoryName, ArrayList list)
        {
            string path = GetDesktopAppDataFolder();
            path = Path.Combine(path, directoryName);
            Directory.CreateDirectory(path);
            string[] files = Directory.GetFiles(path);
            foreach (string file in files)
            {
                // Only the bare file name is passed, so Get rebuilds the path under the same
                // subfolder and validates it.
                object value = Get(Path.GetFileName(file), directoryName);
                list.Add(value);
            }
        }
        /// <summary>
        /// Deleting the folder first ensures that files left over from a longer earlier list do not
        /// survive. Example: three elements are written as 00000, 00001 and 00002.
        /// </summary>
        internal static void SaveListToAppData(string dirNameOrPrefix, ArrayList list, bool fullPath)
        {
            DeleteAppDataDirectory(dirNameOrPrefix, fullPath);
            for (int i = 0; i < list.Count; i++)
            {
                object value = list[i];
                // Padding to five digits keeps the file names sorting in index order for up to
                // 100000 elements.
                SetAppDataObject(i.ToString("00000"), value, dirNameOrPrefix);
            }
        }
        /// <summary>
        /// Unless isFullPath is set, the name is resolved under the desktop folder, plus subFolder
        /// when it is non-empty. A missing file or a zero-length file returns null; otherwise the
        /// file's deserialized object is returned.
        /// </summary>
        internal static object Get(string fileName, string subFolder = null, bool isFullPath = false)
        {
            byte[] buffer;
            object result;
            if (!isFullPath)
            {
                string rootFolder = GetDesktopAppDataFolder();
                if (!string.IsNullOrEmpty(subFolder)) rootFolder = Path.Combine(rootFolder, subFolder);
                fileName = Path.Combine(rootFolder, fileName);
            }
            // Throws before any read if the path lies outside the settings root.
            ValidateFileOrDirectory(fileName);
            if (!File.Exists(fileName)) return null;
            buffer = File.ReadAllBytes(fileName);
            if (buffer == null || buffer.Length == 0) return null;
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                result = Serialization.Deserialize(ms);
                return result;
            }
        }
        /// <summary>
        /// Returns the file bytes without deserializing them, or null when the file does not exist.
        /// </summary>
        internal static byte[] GetRaw(string fileName, string subFolder)
        {
            string path = GetPath(fileName, subFolder);
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }
        internal static void Delete(string fileName, string subFolder)
        {
            File.Delete(GetPath(fileName, subFolder));
        }
        private static string GetPath(string fileName, string subFolder)
        {
            // A null subFolder becomes an empty string, so the file is placed directly in the
            // desktop folder.
            string path = Path.Combine(Path.Combine(GetDesktopAppDataFolder(), subFolder ?? ""), fileName);
            ValidateFileOrDirectory(path);
            return path;
        }
        /// <summary>
        /// Creates PriveNex\Settings under LocalApplicationData on first use. Every other folder
        /// sits under this root, and it is the prefix that ValidateFileOrDirectory checks.
        /// </summary>
        private static string GetAppDataFolder()
        {
            string dirPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            dirPath = Path.Combine(dirPath, "PriveNex");
            dirPath = Path.Combine(dirPath, "Settings");
            if (!Directory.Exists(dirPath)) Directory.CreateDirectory(dirPath);
            return dirPath;
        }
        private static string GetDesktopAppDataFolder()
        {
            string appDataRoot = GetAppDataFolder();
            string result = Path.Combine(appDataRoot, "Desktop Settings");
            Directory.CreateDirectory(result);
            return result;
        }
        private static string GetInternetAppDataFolder()
        {
            string appDataRoot = GetAppDataFolder();
            string result = Path.Combine(appDataRoot, "Internet Settings");
            Directory.CreateDirectory(result);
            return result;
        }
        internal static string GetRootSymbolsFolder(string baseUrl)
        {
            string dirName;
            if (baseUrl == null)
            {
                string dirPath = GetDesktopAppDataFolder();
                dirName = Path.Combine(dirPath, "SymbolLibraryDir");
            }
            else
            {
                string fileNameFromUrl = baseUrl.Replace('/', '_').Replace(':', '_');
                string dirPath = GetInternetAppDataFolder();
                dirName = Path.Combine(dirPath, fileNameFromUrl);
            }
            Directory.CreateDirectory(dirName);
            return dirName;
        }
        internal static byte[] GetWebHash(string baseUrl)
        {
            string rootFolder = GetRootSymbolsFolder(baseUrl);
            try
            {
                string fileName = Path.Combine(rootFolder, "Hash");
                // A full path is passed, so Get skips prefixing but still validates the path. A
                // missing file gives null, and the cast requires the stored object to be a byte
                // array.
                return (byte[])Get(fileName, null, true);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        private static void ValidateFileOrDirectory(string path)
        {
            string root = GetAppDataFolder();
            // Both sides are lowercased, so the prefix match ignores case.
            if (!path.ToLower().StartsWith(root.ToLower())) throw new Exception("Invalid file path '" + path + "'");
        }
        /// <summary>
        /// When fullPath is true, subFolder is taken as the directory itself. Otherwise a null
        /// subFolder throws, so this method never deletes the desktop folder itself.
        /// </summary>
        private static void DeleteAppDataDirectory(string subFolder, bool fullPath = false)
        {
            string dirPath;
            if (fullPath)
            {
                dirPath = subFolder;
            }
            else
            {
                dirPath = GetDesktopAppDataFolder();
                if (subFolder == null)
                {
                    throw new Exception("Cannot delete a blank folder.");
                }
                dirPath = Path.Combine(dirPath, subFolder);
            }
            ValidateFileOrDirectory(dirPath);
            if (Directory.Exists(dirPath))
            {
                // Only the files directly inside the folder are removed before the folder itself
                // is deleted.
                string[] files = Directory.GetFiles(dirPath);
                foreach (string file in files)
                {
                    File.Delete(file);
                }
                Directory.Delete(dirPath);
            }
        }
        internal static void SetAppDataObject(string fileName, object value, string subFolder = null, bool fullPath = false)
        {
            byte[] bytes;
            if (!fullPath)
            {
                string rootFolder = GetDesktopAppDataFolder();
                if (!string.IsNullOrEmpty(subFolder)) rootFolder = Path.Combine(rootFolder, subFolder);
                fileName = Path.Combine(rootFolder, fileName);
            }
            // Creating the parent directory lets the first write into a new subfolder succeed.
            // File.WriteAllBytes below overwrites any existing file.
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));

            bytes = null;
            using (MemoryStream m = new MemoryStream())
            {
                Serialization.Serialize(value, m);

                using (BinaryReader br = new BinaryReader(m))
                {
                    // Serializing leaves the stream position at the end, so the position is reset
                    // to 0 before the full length is read back as bytes.
                    m.Position = 0;
                    bytes = br.ReadBytes(Convert.ToInt32(m.Length));
                }
            }
            File.WriteAllBytes(fileName, bytes);
        }
        /// <summary>
        /// Copies each top-level file from root\folderName into the same-named desktop subfolder,
        /// overwriting files that already exist. The source files are left in place. If the source
        /// folder is missing, only the empty destination folder is created.
        /// </summary>
        internal static void ConvertDirectoryFromIsolatedStorageToAppData(string root, string folderName)
        {
            string oldDirPath = Path.Combine(root, folderName);
            string newDirPath = Path.Combine(GetDesktopAppDataFolder(), folderName);
            Directory.CreateDirectory(newDirPath);
            if (Directory.Exists(oldDirPath))
            {
                string[] files = Directory.GetFiles(oldDirPath);
                foreach (string file in files)
                {
                    string destFile = Path.Combine(newDirPath, Path.GetFileName(file));
                    File.Copy(file, destFile, true);
                }
            }
        }
    }
}
