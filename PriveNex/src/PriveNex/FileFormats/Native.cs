using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Drawing2D;
using PriveNex.FileFormats;
using PriveNex.Automatic_Updates;

namespace PriveNex.FileFormats
{
    /// <summary>
    /// Implements PriveNex's native RS document file format.
    /// </summary>
    class Native
    {
        #region Public Fields / Constants
        public const string FormatDescription = "PriveNex Document";
        public const string DefaultExtension = "rs";
        #endregion

        #region Public Methods
        /// <summary>
        /// Exports a sketch to a stream in the native PriveNex format.
        /// </summary>
        /// <param name="input">The sketch to export.</param>
        /// <param name="output">The stream in which to export the data.</param>
        /// <param name="leaveOpen">True if the stream should be left open after exporting.</param>
        public static void Export(Sketch input, Stream output, bool leaveOpen)
        {
            // This clears the selection on the caller's own sketch, not a copy, before it is
            // written.
            input.DeselectAll();

            Serialization.Serialize(input, output);

            if (!leaveOpen)
            {
                output.Close();
            }
        }

        /// <summary>
        /// Takes any object and skips DeselectAll, so whatever state it has is serialized as is.
        /// </summary>
        public static void ExportTest(Object input, Stream output, bool leaveOpen)
        {
            Serialization.Serialize(input, output);

            if (!leaveOpen)
            {
                output.Close();
            }
        }


        /// <summary>
        /// Imports a stream in the native PriveNex format into the sketch.
        /// </summary>
        /// <param name="input">The stream from which to import the data.</param>
        /// <param name="leaveOpen">True if the stream should be left open after importing.</param>
        internal static Sketch Import(Stream input, bool leaveOpen)
        {
            // This throws if the stream holds anything but a Sketch. In that case the stream stays
            // open even when leaveOpen is false.
            var returnValue = (Sketch)Serialization.Deserialize(input);
            
            if (!leaveOpen)
            {
                input.Close();
            }
           

            // Statistics and drawing state are rebuilt for each top-level area after loading.
            foreach (Area a in returnValue.Areas)
            {
                a.UpdateStatistics();
                a.UpdateStatistics();
                a.Invalidate();
            }

            // Sketches nested as a ContainerControl's Graphic get the same refresh. Only one level
            // is walked, so controls inside a nested sketch are not visited.
            foreach (SketchObject o in returnValue.Controls)
            {
                if (o is ContainerControl)
                {
                    if (((ContainerControl)o).Graphic is Sketch)
                    {
                        foreach (Area a in ((Sketch)((ContainerControl)o).Graphic).Areas)
                        {
                            a.UpdateStatistics();
                            a.UpdateStatistics();
                            a.Invalidate();
                        }
                    }
                }


            }


            // This runs last, after every area has been refreshed.
            returnValue.FixEvents();
            return returnValue;
            
        }
        #endregion
    }
}
