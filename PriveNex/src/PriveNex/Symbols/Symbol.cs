/*
 * Defines a sketch subtype used as a named, categorised drawing symbol, and a serializable list of
 * such symbols that can be loaded from a file. Symbol adds Category and Name to the base sketch.
 * It writes them after the base data when serialized and reads them back in the same order.
 * CopyInternals copies them too, so Clone and the copy constructor keep them. The Editing flag
 * doubles as the grid-line switch, and areas added to a symbol get thin lines with hidden
 * dimension labels.
 */
using System;
using PriveNex.Forms;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace PriveNex.Symbols {
    [Serializable, Guid("25E1FE11-5A27-4d5f-A709-1042BCDDE321"), ComVisible(true), ProgId("Shape")]
    public class Symbol : Sketch, System.ICloneable, IComparable {
        /// <summary>
        /// Renders a copy, so setting a transparent grid background for the 16 by 16 image leaves
        /// this symbol unchanged.
        /// </summary>
        public Bitmap SymbolToBitmap16by16() {
            Symbol copy = new Symbol(this);
            copy.GridBGColor = Color.Transparent;
            Bitmap b1 = copy.ToBitmap(16, 16);
            return b1;
        }

        #region Public

        public string Category {
            get { return category; }
            set { category = value; }
        }

        public string Name {
            get { return name; }
            set { name = value; }
        }

        public bool Editing {
            get { return editing; }
            set {
                editing = value;
                // Redraws at once, because the grid lines follow this flag.
                Invalidate();
            }
        }

        #endregion

        #region Private

        private string category = "Misc.";
        private string name = "Unnammed";
        private bool editing = false;

        #endregion

        #region Constructor

        public Symbol()
            : base() {
        }

        public Symbol(Symbol shape)
            : this() {
            CopyInternals(shape);
        }

        /// <summary>
        /// Uses the base copy because the CopyInternals override casts its source to Symbol, which
        /// would throw for a plain sketch; Category and Name keep their defaults.
        /// </summary>
        public Symbol(Sketch sketch)
            : this() {
            // Side effect is that it removes the selection box also
            base.CopyInternals(sketch);
            this.Controls.SuspendDeletes();
            foreach (object o in Controls) if (o is SelectionBox) this.Controls.Remove((SelectionBox)o);
            this.Controls.ResumeDeletes();
        }

        public Symbol(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        #endregion

        #region Serialization

        internal override void Deserialize(SerializationInfo info, StreamingContext context) {
            base.Deserialize(info, context);
            Category = info.GetString("Category");
            Name = info.GetString("Name");
        }

        internal override void Serialize(SerializationInfo info, StreamingContext context) {
            base.Serialize(info, context);
            info.AddValue("Category", Category);
            info.AddValue("Name", Name);
        }

        #endregion

        #region Drawing

        internal override void OnDraw(SketchDrawEventArgs e) {
            base.OnDraw(e);
        }

        #endregion

        #region Other overrides

        internal override bool InShape {
            get { return true; }
        }

        /// <summary>
        /// Grid lines show exactly while the symbol is being edited; setting this sets Editing,
        /// which also redraws.
        /// </summary>
        public override bool GridLines {
            get {
                return Editing;
            }
            set {
                Editing = value;
            }
        }

        /// <summary>
        /// After the base handling, each line of an added area is thinned to 0.2 and its dimension
        /// label is hidden.
        /// </summary>
        internal override void ControlAdded(SketchObject sender) {
            base.ControlAdded(sender);
            if (sender is Area) {
                foreach (Line line in ((Area)sender).Lines) {
                    line.Width = 0.2f;
                    line.DimensionLabelVisible = false;
                }
            }
        }

        #endregion

        #region ICloneable Members
        /// <summary>
        /// The source must be a Symbol; for anything else the cast throws InvalidCastException.
        /// </summary>
        internal override void CopyInternals(SketchObject source) {
            base.CopyInternals(source);
            Category = ((Symbol)source).Category;
            Name = ((Symbol)source).Name;
        }

        public override object Clone() {
            return new Symbol(this);
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Null and non-symbol objects compare as -1. Symbols are ordered by String.Compare on
        /// Name, which is culture-sensitive and ranks a null name before any other.
        /// </summary>
        public int CompareTo(object obj) {
            if (obj == null)
                return (-1);
            if (!(obj is Symbol))
                return (-1);
            else {
                return String.Compare(Name, ((Symbol)obj).Name);
            }
        }

        #endregion

        /// <summary>
        /// This just removes any controls of type Rotator from the controls list since they don't apply to a symbol.
        /// </summary>
        public void FixSymbolEditor() {
            int i = 0;
            // Removing a control shifts the later ones down one index, so i only advances when
            // nothing was removed.
            while (i < Controls.Count) {
                if (Controls[i] is Rotator) {
                    Controls.RemoveAt(i);
                    // don't increment i
                } else {
                    i++;
                }
            }
        }
    }

    [Serializable, Guid("25E1FE11-5A27-4d5f-A709-1042BCDDE322"), ClassInterface(ClassInterfaceType.None), ComVisible(true), ProgId("ShapeList")]
    public class SymbolLibrary : AutomatedList<Symbol> {
        public SymbolLibrary() { }

        public SymbolLibrary(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// The deserialized object is cast to SymbolLibrary, so a file holding anything else throws
        /// InvalidCastException.
        /// </summary>
        public static SymbolLibrary FromFile(string filename) {
            return (SymbolLibrary)Serialization.Deserialize(filename);
        }

    }
}
