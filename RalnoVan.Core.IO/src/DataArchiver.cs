using System;
using System.IO;
using System.Net;

namespace RalnoVan.Core.IO
{
    /// <summary>
    /// Writes recordings out of data windows.
    /// </summary>
    public class DataArchiver
    {
        /// <summary>
        /// Writes the window's header and the sweeps it holds to a new recording at destination.
        /// The saved file has no notes, so its notes offset is its end.
        /// </summary>
        public void SaveWindow(DataWindow window, string destination)
        {
            using (FileStream output = new FileStream(destination, FileMode.Create, FileAccess.Write))
            using (BinaryWriter writer = new BinaryWriter(output))
            {
                window.Header.Write(writer);
                window.Enumerate(sweep => sweep.Write(writer));

                writer.Flush();
                output.Position = DataHeader.Length - sizeof(long);
                writer.Write(IPAddress.HostToNetworkOrder(output.Length));
            }
        }
    }
}
