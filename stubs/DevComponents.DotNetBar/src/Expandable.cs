// Stand-in for DevComponents.DotNetBar.ExpandableSplitter and ExpandablePanel: a splitter that
// shows or hides its ExpandableControl (Expanded, toggled by a double click), and a panel whose
// title button collapses it to the title, hiding its content, after asking ExpandedChanging.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class ExpandedChangeEventArgs : EventArgs
    {
        public ExpandedChangeEventArgs(bool newExpandedValue)
        {
            NewExpandedValue = newExpandedValue;
        }

        public bool NewExpandedValue { get; private set; }

        /// <summary>
        /// Set by a handler to keep the current state.
        /// </summary>
        public bool Cancel { get; set; }
    }

    public class ExpandableSplitter : Splitter
    {
        Control _expandableControl;
        bool _expanded = true;

        /// <summary>
        /// The control this splitter sizes, shown while Expanded.
        /// </summary>
        public Control ExpandableControl
        {
            get { return _expandableControl; }
            set { _expandableControl = value; Expanded = _expanded; }
        }

        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                _expanded = value;
                if (_expandableControl != null)
                    _expandableControl.Visible = value;
                Invalidate();
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            Expanded = !Expanded;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // A short grip in the middle of the bar.
            bool horizontal = Dock == DockStyle.Top || Dock == DockStyle.Bottom;
            Point c = new Point(Width / 2, Height / 2);
            using (Pen pen = new Pen(ControlPaint.Dark(BackColor)))
            {
                for (int i = -8; i <= 8; i += 4)
                {
                    if (horizontal)
                        e.Graphics.DrawLine(pen, c.X + i, c.Y - 1, c.X + i + 1, c.Y - 1);
                    else
                        e.Graphics.DrawLine(pen, c.X - 1, c.Y + i, c.X - 1, c.Y + i + 1);
                }
            }
        }
    }

    public class ExpandablePanel : Panel
    {
        const int TitleSize = 22;
        bool _expanded = true;
        Button _titleButton;

        public event EventHandler<ExpandedChangeEventArgs> ExpandedChanging;

        public ExpandablePanel()
        {
            _titleButton = new Button();
            _titleButton.Dock = DockStyle.Top;
            _titleButton.Height = TitleSize;
            _titleButton.FlatStyle = FlatStyle.Flat;
            _titleButton.TextAlign = ContentAlignment.MiddleRight;
            _titleButton.Click += delegate { Expanded = !Expanded; };
            Controls.Add(_titleButton);
            UpdateTitle();
        }

        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                if (value == _expanded)
                    return;
                ExpandedChangeEventArgs e = new ExpandedChangeEventArgs(value);
                if (ExpandedChanging != null)
                    ExpandedChanging(this, e);
                if (e.Cancel)
                    return;
                _expanded = value;
                foreach (Control control in Controls)
                {
                    if (control != _titleButton)
                        control.Visible = value;
                }
                UpdateTitle();
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != _titleButton)
            {
                e.Control.Visible = _expanded;
                // The title stays on top of docked content.
                _titleButton.SendToBack();
            }
        }

        void UpdateTitle()
        {
            _titleButton.Text = _expanded ? "\u00AB" : "\u00BB";
        }
    }
}
