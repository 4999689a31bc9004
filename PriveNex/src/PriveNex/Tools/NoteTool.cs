/*
 * Lets the user place or edit text notes. A first click selects the Note under the pointer, or
 * creates one there, and opens it for editing. The next click ends that edit and hands control
 * back to the tool that was active when this tool was built. The note field carries the edited
 * note between those two clicks. Right-click offers stock label texts, and pen input is routed to
 * an ink handler that edits or creates labels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Ink;



namespace PriveNex.Tools
{
	/// <summary>
	/// A tool that places text on the sketch.
	/// </summary>
	public class NoteTool :	PriveNex.Tools.Tool
    {

        /// <summary>
        /// The note currently open for editing; when it is non-null, the next press ends the edit
        /// rather than starting one.
        /// </summary>
        private Note note = null;
        /// <summary>
        /// The tool to restore after an edit, captured from SketchPad.SketchTool when this tool is
        /// constructed.
        /// </summary>
        private SketchTools lastTool;


        #region OverRiden Properties

        public override bool InkingSupported
        {
            get { return true; }
        }

        internal override System.Windows.Forms.Cursor UpCursor
        {
            get { return System.Windows.Forms.Cursors.IBeam; }
        }
        internal override System.Windows.Forms.Cursor DownCursor
        {
            get { return System.Windows.Forms.Cursors.IBeam; }
        }

        #endregion

        #region Constructor
        public NoteTool(SketchPad sketchPad)
           : base(sketchPad)
        {
            this.lastTool = SketchPad.SketchTool;
        } 
        #endregion

        /// <summary>
        /// Callback for ListItems: the first Note found at the point is kept and proceed is cleared
        /// so the listing stops there, while other objects are passed over.
        /// </summary>
        private void response(SketchObject obj, PointF p, ref bool proceed)
        {
            if (obj is Note)
            {
                proceed = false;
                note = (Note)obj;
            }
        }


        protected override void OnDown(bool snapping)
        {
            SketchPad.SaveUndoPoint("Note Tool");

            // A second press closes the current edit; base.OnDown is not called on this path, so
            // the press is handed over rather than starting a drag.
            if (note != null)
            {
                note.Deselect();
                note = null;
                //switch back to the last tool
                if (lastTool != SketchTools.Note)
                {
                    SketchPad.SketchTool = lastTool;
                    // Passes the press location to the restored tool so it starts from where the
                    // user clicked.
                    SketchPad.CurrentTool.Location = Location;
                    
                }
                else
                {
                    // Returning to the Note tool would reopen an edit on the next click, so the
                    // pointer tool is used instead.
                    SketchPad.SketchTool = SketchTools.Pointer;
                }
            }
            else
            {
                SketchPad.Document.DeselectAll();


                SketchPad.Document.ListItems(Location, new SketchObject.OverItemResponse(response));

                // No existing note was hit, so a new one is created at the click point.
                if (note == null)
                {
                    note = new Note((SketchObject)SketchPad.Document, Location);
                }
                note.Select();
                
                SketchPad.EditNote(note);

                base.OnDown(snapping);
            }
        }



        public override string HelpText
        {
            get { return "Note Tool: Click anywhere to create a new note. Click a note to begin editing."; }
        }

        /// <summary>
        /// If the right mouse button is clicked, shows a list of the predefined default note label text options.
        /// </summary>
        /// <param name="ScreenLocation">The location of the mouse on the screen</param>
        protected override void OnRightClick(System.Drawing.Point ScreenLocation)
        {
            ContextMenu labelMenu = new ContextMenu();
            LabelList labelList = SketchPad.LabelList;
            foreach (Label label in labelList)
            {
                // Each menu item inserts the text of its own label through SketchPad.InsertLabel.
                labelMenu.MenuItems.Add(
                    new MenuItem(label.Text,
                        delegate(object sender, EventArgs e) { SketchPad.InsertLabel(label.Text); }));
            }

            labelMenu.Show(SketchPad, ScreenLocation);
        }

        public SketchTools LastTool
        {
            get { return this.lastTool; }
            set { this.lastTool = value; }
        }




        /// <summary>
        /// Determines the type of InkHandler to be used when there is no selection.
        /// </summary>
        /// <returns>Returns an InkHandler based on the ink being processed.</returns>
        protected override InkHandler DetermineInkHandler()
        {
            // Uses the first point of the first stroke, so at least one stroke must have been
            // collected; the point is converted from ink space to pixels and then to sketch
            // coordinates before hit testing.
            System.Drawing.Point p = inkCollector.Ink.Strokes[0].GetPoint(0);
            inkCollector.Renderer.InkSpaceToPixel(System.Drawing.Graphics.FromHwnd(inkCollector.Handle), ref p);
            SketchObject obj = PointScreen.GetObjectAtPoint(SketchPad.Document, SketchPad.SketchPadPointToSketchPoint(p), false, new SketchObject[0], SketchPad.Magnification);

            // Ink that starts on a note edits that note; ink that starts anywhere else creates a
            // new label.
            if (obj is Note)
            {
                return new LabelEditingInkHandler((Label)obj);
            }
            else
            {
                return new LabelNewInkHandler();
            }
        }


    }
}
