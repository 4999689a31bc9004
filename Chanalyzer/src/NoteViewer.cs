/*
 * Shows one Note as a small panel with its time of day and description, and lets the user edit or
 * delete it in place. The editable property is the single switch for edit mode: it toggles
 * read-only, enables Delete, relabels the edit button and, on leaving, copies the typed text into
 * the note. The control resizes to fit its text and reports Delete clicks and double-clicks
 * through its two events, passing itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Chanalyzer
{

    internal partial class NoteViewer : UserControl
    {
        private Note _note;
        private bool _editable = false;
        private bool _inView = true;
        /// <summary>
        /// Each two-entry palette uses index 0 for the out-of-view or read-only look and index 1
        /// for the in-view or editable look.
        /// </summary>
        private static Color[] frameColor = new Color[]{Color.FromArgb(36,36,36), Color.FromArgb(153,153,153)};
        private static Color[] backColor = new Color[]{Color.FromArgb(204,204,204), Color.FromArgb(242, 242, 242)};
        private static Color[] textColor = new Color[]{Color.FromArgb(102,102,102), Color.Black};
        internal event DeleteNoteHandler DeleteNote;
        internal event NoteDoubleClickedHandler NoteDoubleClicked;

        internal NoteViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Going through the setters writes the same values back into the note and fills the label
        /// and text box; the parameterless constructor leaves _note null, so the note-backed
        /// properties need this one.
        /// </summary>
        internal NoteViewer(Note note)
        {
            InitializeComponent();

            _note = note;
            timeStamp = note.TimeStamp;
            description = note.Description;
        }

        internal Note note
        {
            get { return _note; }
        }
        internal int id
        {
            get { return _note.Id; }
        }
        internal DateTime timeStamp
        {
            get { return _note.TimeStamp; }
            set
            {
                _note.TimeStamp = value;
                // Only the time of day is shown, in long time format.
                timeStampLabel.Text = _note.TimeStamp.ToLongTimeString();
            }
        }
        internal string description
        {
            get { return _note.Description; }
            set
            {
                _note.Description = value;
                descriptionTextBox.Text = _note.Description;
            }
        }
        internal bool editable
        {
            get { return _editable; }
            set 
            { 
                _editable = value;
                descriptionTextBox.ReadOnly = !_editable;
                deleteButton.Enabled = _editable;
                if (_editable)
                {
                    editButton.Text = Localizer.GetString("Save");
                    descriptionTextBox.BackColor = backColor[1];
                    this.Focus();
                }
                else
                {
                    // While editing, the note keeps its old description; the text box content is
                    // committed only here, when edit mode is switched off.
                    if(_note.Description != descriptionTextBox.Text)
                        _note.Description = descriptionTextBox.Text;
                    descriptionTextBox.BackColor = backColor[0];
                    editButton.Text = Localizer.GetString("Edit");
                }
            }
        }

        internal bool inView
        {
            get { return _inView; }
            set
            {
                _inView = value;
                if (_inView)
                {
                    BackColor = frameColor[1];
                    descriptionTextBox.ForeColor = textColor[1];
                }
                else
                {
                    BackColor = frameColor[0];
                    descriptionTextBox.ForeColor = textColor[0];
                }
            }
        }

        private void descriptionTextBox_TextChanged(object sender, EventArgs e)
        {
            // Height is a fixed 28 pixels above the text box's preferred height, so the control
            // grows and shrinks with the number of text lines.
            Height = descriptionTextBox.PreferredSize.Height + 28;
        }
        private void descriptionTextBox_SizeChanged(object sender, EventArgs e)
        {
            // The text box is docked to fill, so setting Height resizes it and raises this event
            // again; the equality check ends that loop once the height matches.
            if (Height != descriptionTextBox.PreferredSize.Height + 28)
            {
                Height = descriptionTextBox.PreferredSize.Height + 28;
            }
        }

        private void editButton_Click(object sender, EventArgs e)
        {
            editable = !editable;
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            OnDeleteChanged();
        }

        /// <summary>
        /// Raises DeleteNote with this viewer; with no handler attached nothing happens, and the
        /// Delete button is enabled only in edit mode.
        /// </summary>
        public virtual void OnDeleteChanged()
        {
            if (DeleteNote != null)
                DeleteNote(this);
        }

        public virtual void OnNoteDoubleClicked()
        {
            if (NoteDoubleClicked != null)
                NoteDoubleClicked(this);
        }

        /// <summary>
        /// Records whether Shift was held at the last key down or up, so Enter alone ends editing
        /// while Shift+Enter is left alone.
        /// </summary>
        private bool _shiftDown = false;
        private void NoteViewer_DoubleClick(object sender, EventArgs e)
        {
            OnNoteDoubleClicked();
        }
        private void descriptionTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!_shiftDown && e.KeyChar == '\r')
            {
                editable = false;
                // Moves focus off the text box once the edit is committed.
                editButton.Focus();
            }
        }
        private void descriptionTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            _shiftDown = e.Shift;
        }
        private void descriptionTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            _shiftDown = e.Shift;
        }
    }
}
