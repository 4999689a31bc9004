using System;
using System.IO;

namespace PriveNex.Automatic_Updates
{
    /// <summary>
    /// The files of an update, as the update service sends them (gzipped and serialized).
    /// Run puts them into the "Upgrade" sub-directory of the install folder; the launcher moves
    /// them over the installed files the next time PriveNex starts.
    /// </summary>
    [Serializable]
    public class UpdatePackage
    {
        private string[] names;     // paths relative to the install folder
        private byte[][] contents;

        /// <summary>
        /// Packs every file under the given folder, keeping its place relative to the folder.
        /// </summary>
        public UpdatePackage(string folder)
        {
            names = Directory.GetFiles(folder, "*", SearchOption.AllDirectories);
            contents = new byte[names.Length][];
            for (int i = 0; i < names.Length; i++)
            {
                contents[i] = File.ReadAllBytes(names[i]);
                names[i] = names[i].Substring(folder.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            }
        }

        public void Run(string installDir)
        {
            for (int i = 0; i < names.Length; i++)
            {
                string file = Path.Combine(Path.Combine(installDir, "Upgrade"), names[i]);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllBytes(file, contents[i]);
            }
        }
    }
}
