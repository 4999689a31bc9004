using System.Windows.Forms;
using System.IO;
using System.Drawing.Drawing2D;
using PriveNex.FileFormats;
using PriveNex.Automatic_Updates;

namespace PriveNex.FileFormats
{
    /// <summary>
    /// Implements the ApexV1 file format.
    /// </summary>
    class ApexV1
    {
        #region Public Fields / Constants
        public const string FormatDescription = "Apex V1";
        /// <summary>
        /// Stored without a leading dot.
        /// </summary>
        public const string DefaultExtension = "axf";
        #endregion

        #region Public Methods
        /// <summary>
        /// Imports a stream in the Apex V1 format into the sketch.
        /// </summary>
        /// <param name="input">The stream from which to import the data.</param>
        /// <param name="leaveOpen">True if the stream should be left open after importing.</param>
        public static Sketch Import(Stream input, bool leaveOpen)
        {
            // The stream belongs to the caller when leaveOpen is true; otherwise it is closed here
            // before the sketch is returned.
            if (!leaveOpen)
            {
                input.Close();
            }
            return new Sketch();
        }
        #endregion
    }
}
