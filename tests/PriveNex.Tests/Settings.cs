using System;
using System.IO;
using Xunit;

namespace PriveNex.Tests
{
    /// <summary>
    /// Tests that read or write PriveNex's settings share this collection: they run one at a time
    /// on settings in a fresh folder, as on a new install whose trial the first licence check
    /// starts, and leave the user's own settings alone.
    /// </summary>
    [CollectionDefinition("Settings")]
    public class SettingsCollection : ICollectionFixture<FreshInstall>
    {
    }

    public class FreshInstall : IDisposable
    {
        private readonly string oldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly string folder = Path.Combine(Path.GetTempPath(), "PriveNex.Tests." + Path.GetRandomFileName());

        public FreshInstall()
        {
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldDataHome);
            Directory.Delete(folder, true);
        }
    }
}
