using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using PriveNex;
using PriveNex.Tools;
using Polygon;
using Polygon.Decomposition;

namespace EmbeddedPriveNex
{
    [ProgId("EmbeddedPriveNex.EmbeddedSketch"), Guid("25E1FE11-3A27-4d5f-A709-1042BCDDE30D"), ComDefaultInterface(typeof(EmbeddedPriveNex.IEmbeddedSketch)), ComVisible(true), ClassInterface(ClassInterfaceType.None)]
	public partial class EmbeddedSketch : UserControl, IEmbeddedSketch
    {
        /// <summary>
        /// Numbering starts at 1, so no member maps to 0 and a zero value falls outside the defined
        /// layouts.
        /// </summary>
        public enum MenuLayouts
        {
            Simple = 1,
            Complex = 2,
            Web = 3
        }

        #region Private class
        /// <summary>
        /// Font item in the font comboBox in ToolsPage.
        /// </summary>
        private class ComboFontItem
        {
            public FontFamily Family;
            /// <summary>
            /// Creates a ComboFontItem with a given font family.
            /// </summary>
            /// <param name="family">The font family.</param>
            public ComboFontItem(FontFamily family)
            {
                this.Family = family;
            }

            /// <summary>
            /// The combo box shows an item by its ToString result, so each entry is listed under
            /// its family name.
            /// </summary>
            public override string ToString()
            {
                return this.Family.Name;
            }
        }

        /// <summary>
        /// Represents a tool button.
        /// </summary>
        private class ToolButton : ToolStripButton
        {
            /// <summary>
            /// Binds the button to the tool it activates, so a click handler can read the tool
            /// straight from the clicked button.
            /// </summary>
            public Tool Tool;
            /// <summary>
            /// Creates a ToolButton item with a given tool.
            /// </summary>
            /// <param name="tool">The tool.</param>
            public ToolButton(Tool tool)
            {
                this.Tool = tool;
            }
        }

        /// <summary>
        /// Represents an undo or redo button that stands for a number of undo levels.
        /// </summary>
        private class UndoRedoToolStripButton : ToolStripButton
        {
            /// <summary>
            /// Fixed at construction and read-only afterwards, so one button always stands for the
            /// same number of levels.
            /// </summary>
            private int undoLevels;

            /// <summary>
            /// Gets the number of undo levels of this button.
            /// </summary>
            public int UndoLevels
            {
                get { return undoLevels; }
            }

            /// <summary>
            /// Creates an UndoRedoToolStripButton with a given text, image and number of levels.
            /// </summary>
            /// <param name="text">The button text.</param>
            /// <param name="image">The button image.</param>
            /// <param name="level">The number of undo levels.</param>
            public UndoRedoToolStripButton(string text, Image image, int level)
                : base(text, image)
            {
                // The base constructor has already set the text and image, and this only records
                // how many steps a click covers.
                this.undoLevels = level;
            }
        }
        #endregion
    }
}
