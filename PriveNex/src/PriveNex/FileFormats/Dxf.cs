using System.Windows.Forms;
using System.IO;
using System.Drawing.Drawing2D;
using PriveNex.FileFormats;
using PriveNex.Automatic_Updates;

namespace PriveNex.FileFormats
{
    /// <summary>
    /// Implements the DXF file format.
    /// </summary>
    class Dxf
    {
        #region Public Fields / Constants
        public const string FormatDescription = "AutoCAD";
        /// <summary>
        /// Stored without a leading dot, like the other formats' extensions.
        /// </summary>
        public const string DefaultExtension = "dxf";
        #endregion

        #region Public Methods
        /// <summary>
        /// Exports a sketch to a stream in the DXF format.
        /// </summary>
        /// <param name="input">The sketch to export.</param>
        /// <param name="output">The stream in which to export the data.</param>
        /// <param name="leaveOpen">True if the stream should be left open after exporting.</param>
        public static void Export(Sketch input, Stream output, bool leaveOpen)
        {
            // The caller keeps ownership of the output stream when leaveOpen is true; otherwise it
            // is closed before returning.
            if (!leaveOpen)
            {
                output.Close();
            }
        }
        #endregion
    }
}
