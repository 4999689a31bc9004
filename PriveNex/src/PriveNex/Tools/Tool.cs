/*
 * Abstract base for sketch-pad tools. It turns pointer, key, wheel and pen-ink input into a
 * down/move/up lifecycle, raises events for each stage, and keeps the rulers, cursor, zoom and
 * context menu in step with it. A location change goes through SetLocation into OnMove; the first
 * move after Down starts a move (OnStartMove), and Up ends it (OnEndMove) and raises ToolUp. Pen
 * strokes are buffered by HandleStroke and a restarting timer. When the timer fires,
 * inkingTimer_Tick asks DetermineInkHandler to choose an InkHandler, which then consumes and
 * clears the collected strokes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Ink;
using System.ComponentModel;

using PriveNex.Properties;

namespace PriveNex.Tools
{
    /// <summary>
    /// Subclasses supply HelpText and may override the On* hooks, cursors, Attach/Detach and
    /// DetermineInkHandler. Most members reach the document through SketchPad, so a tool assumes it
    /// was built with a non-null sketch pad.
    /// </summary>
    public abstract class Tool
    {
        #region Fields

        /// <summary>
        /// Pixel position on the sketch pad of the end of the last pen stroke, as converted in
        /// HandleStroke; unlike location, it is not in sketch coordinates.
        /// </summary>
        protected PointF locationOfLastPen = PointF.Empty;

        /// <summary>
        /// Backing value for PenInRange; changes to it fire PenEntering or PenLeaving.
        /// </summary>
        private bool penInRange = false;

        /// <summary>
        /// Debounce timer for pen input: each stroke restarts it, and strokes are interpreted only
        /// after it elapses with no further stroke.
        /// </summary>
        protected Timer inkingTimer = new Timer();

        /// <summary>
        /// True when the most recent SetLocation came through SnapLocation rather than Location.
        /// </summary>
        private bool lastMoveSnapped = false;

        /// <summary>
        /// While true, OnMove still tracks distance and rulers but does not raise the Move event.
        /// </summary>
        private bool suspended = false;

        /// <summary>
        /// Set by Down and cleared by Up or Reset. Down and Up both return early when it already
        /// has the requested value, so repeated calls do not raise ToolDown or ToolUp twice.
        /// </summary>
        protected bool isDown = false;

        /// <summary>
        /// True between the first location change after Down (OnStartMove) and Up (OnEndMove).
        /// </summary>
        private bool isMoving = false;

        /// <summary>
        /// Where the tool was when Down was called; DistanceMovedSinceDown is measured from here.
        /// </summary>
        private PointF startingLocation = new PointF(0, 0);

        /// <summary>
        /// Reference point for the delta passed to OnMove. It is refreshed on every SetLocation
        /// only while moving; otherwise it stays at the point recorded by Down, Up, OnStartMove or
        /// Reset.
        /// </summary>
        private PointF lastLocation = new PointF(0, 0);

        /// <summary>
        /// Current tool position in sketch coordinates, written only through SetLocation.
        /// </summary>
        protected PointF location = new PointF(0, 0);

        /// <summary>
        /// Offset of location from startingLocation while down. It is cleared by Down and by Up,
        /// the latter only after OnUp has run.
        /// </summary>
        private PointF distanceMovedSinceDown = PointF.Empty;

        /// <summary>
        /// Starts at DateTime.MinValue, so SecondsSinceLastDown is very large until Down is first
        /// called.
        /// </summary>
        private DateTime timeOfLastCallToDown = DateTime.MinValue;

        #region delegates

        /// <summary>
        /// Signature of StartMove: the starting location and whether the move began in snapping
        /// mode.
        /// </summary>
        public delegate void PointSnapping(PointF p, bool snapping);

        /// <summary>
        /// Signature of Move: the change since lastLocation, the snapping flag and the tool's new
        /// location.
        /// </summary>
        public delegate void MoveBy(PointF delta, bool snapping, PointF newLocation);

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Derived-class overrides of Attach and HelpText run here, before the derived constructor
        /// body, so they can rely on SketchPad but not on anything that body sets.
        /// </summary>
        public Tool(SketchPad sketchPad)
        {
            // sketchPad is still unassigned here, so Up skips the cursor change. Since isDown
            // starts false, it also returns before doing anything else.
            Up();

            this.sketchPad = sketchPad;

            // Runs after sketchPad is set, so overrides can subscribe to sketch pad events.
            Attach();

            // Only Feedback handlers that already exist at this point receive the help text;
            // handlers added after construction do not.
            Response(this.HelpText);
        }

        #endregion

        public abstract string HelpText { get; }

        /// <summary>
        /// The base tool does not accept ink; subclasses that do override this and can announce
        /// changes through OnInkingSupportedChanged.
        /// </summary>
        public virtual bool InkingSupported
        {
            get { return false; }
        }

        public event System.Action<bool> InkingSupportedChanged;

        /// <summary>
        /// Raises InkingSupportedChanged with the value passed in; it does not read InkingSupported
        /// itself.
        /// </summary>
        public virtual void OnInkingSupportedChanged(bool inkingSupported)
        {
            if (InkingSupportedChanged != null)
                InkingSupportedChanged(inkingSupported);
        }

        public void ScrollMouseWheel(int delta)
        {
            OnMouseWheelScroll(delta);
        }

        /// <summary>
        /// The context menu is built only when the tool is not down, so a right click in the middle
        /// of a drag changes nothing.
        /// </summary>
        public virtual void RightClick(System.Drawing.Point ScreenLocation)
        {
            if (IsDown)
            {
            }
            else
                OnRightClick(ScreenLocation);
        }

        /// <summary>
        /// The cursor and the time of the call are updated even when the tool is already down, so a
        /// repeated Down restarts SecondsSinceLastDown without raising ToolDown again.
        /// </summary>
        public virtual void Down(bool snapping)
        {
            if (this.SketchPad != null)
            {
                this.SketchPad.Cursor = this.DownCursor;
            }

            this.timeOfLastCallToDown = DateTime.Now;

            if (IsDown)
                return;

            this.isDown = true;

            // Resetting lastLocation means the first Move delta after Down is measured from the
            // press point, not from an older position.
            this.lastLocation = this.location;

            //Set the starting location
            startingLocation = Location;

            this.distanceMovedSinceDown = PointF.Empty;

            // isDown is already true here, so the rulers are set to the selection bounds and their
            // measurements are shown.
            SyncRulerWithSelection();

            this.OnDown(snapping);
        }

        /// <summary>
        /// The cursor is reset even when the tool is not down, which is why the constructor can
        /// call this safely.
        /// </summary>
        public virtual void Up()
        {
            if (this.SketchPad != null)
            {
                this.SketchPad.Cursor = this.UpCursor;
            }

            if (!IsDown)
                return;

            Response("Ready.");

            // isDown is cleared before OnEndMove and the ruler sync, so both of those hide the
            // ruler measurements.
            isDown = false;

            lastLocation = this.location;

            if (IsMoving)
            {
                this.OnEndMove();
            }

            SyncRulerWithSelection();

            this.OnUp();

            // Cleared after OnUp so that overrides of OnUp can still read DistanceMovedSinceDown
            // for the finished gesture.
            distanceMovedSinceDown = PointF.Empty;
        }

        /// <summary>
        /// In the base class this is just Up; subclasses can override it to finish a gesture
        /// differently when forced.
        /// </summary>
        public virtual void ForceUp()
        {
            this.Up();
        }

        public void PressKey(char key)
        {
            OnKeyPressed(key);
        }

        /// <summary>
        /// Shortcut handling happens in two tiers. Rotation (R) and line properties (L) are skipped
        /// for the Note and both wall tools. Orientation, reset and resize keys are skipped only
        /// for the Note tool. Any key not marked handled is passed on to DialogKeyPressed.
        /// </summary>
        internal void PressDialogKey(Keys key)
        {
            bool handled = false;

            if (sketchPad.SketchTool != SketchTools.Note && sketchPad.SketchTool != SketchTools.ExteriorWall && sketchPad.SketchTool != SketchTools.InteriorWall)
            {
                if (key == Keys.R)
                {
                    // Plain R rotates by 0, Shift+R by 5 and Ctrl+Shift+R by 1. Only plain R also
                    // clears a KeyboardTool's cache.
                    this.SketchPad.Document.Selection.RotateBy(0);
                    if (this is KeyboardTool)
                        (this as KeyboardTool).ClearKeyboardCache();
                    handled = true;
                }
                else if (key == (Keys.R | Keys.Shift))
                {
                    this.SketchPad.Document.Selection.RotateBy(5);
                    handled = true;
                }
                else if (key == (Keys.R | Keys.Shift | Keys.Control))
                {
                    this.SketchPad.Document.Selection.RotateBy(1);
                    handled = true;
                }
                else if (key == Keys.L || key == (Keys.L | Keys.Control))
                {
                    // The properties dialog opens only when exactly one Line is selected.
                    // Otherwise handled stays false and L is forwarded to DialogKeyPressed.
                    if (this.SketchPad.Document.Selection.Items.Count == 1 && this.SketchPad.Document.Selection.Items[0] is Line)
                    {
                        Line l = (Line)sketchPad.Document.Selection.Items[0];
                        l.ShowProperties();
                        handled = true;
                    }
                }
            }

            if(sketchPad.SketchTool != SketchTools.Note)
            {
                //Can't rotate a note tool

                if (key == Keys.V)
                {
                    this.SketchPad.Document.Selection.Vertical();
                    handled = true;

                }
                else if (key == Keys.H)
                {
                    this.SketchPad.Document.Selection.Horizontal();
                    handled = true;
                }
                else if (key == Keys.P)
                {
                    this.SketchPad.Document.Selection.Reset();
                    handled = true;
                }
                else if (key == Keys.Add || key == (Keys.Add | Keys.Shift) || key == (Keys.Oemplus) || key == (Keys.Oemplus | Keys.Shift))
                {
                    this.SketchPad.Document.Selection.MakeBigger();
                    handled = true;
                }
                else if (key == Keys.Subtract || key == (Keys.Subtract | Keys.Shift) || key == (Keys.OemMinus) || key == (Keys.OemMinus | Keys.Shift))
                {
                    this.SketchPad.Document.Selection.MakeSmaller();
                    handled = true;
                }
            }

            //For Note Tool
            if ((Keys)key == (Keys.T | Keys.Control))
            {
                if (sketchPad.Document.Selection.Items.Count == 1 && sketchPad.Document.Selection.Items[0] is Note)
                {
                    Note n = (Note)sketchPad.Document.Selection.Items[0];

                    // The note's location is read before switching tools, because the switch
                    // replaces CurrentTool. The new tool is then placed there and pressed down
                    // with snapping.
                    PointF temp = n.Location;
                    sketchPad.SketchTool = SketchTools.Note;
                    sketchPad.CurrentTool.Location = temp;
                    sketchPad.CurrentTool.Down(true);
                }
            }

            if (!handled)
            {
                OnDialogKeyPressed(key);
            }
        }

        public event System.Action<string> Feedback;

        #region Hook OnEvents

        /// <summary>
        /// Sends status text to Feedback subscribers; it does nothing when there are none.
        /// </summary>
        protected void Response(string response)
        {
            if (Feedback != null)
                Feedback(response);
        }

        public event System.Action<char> KeyPressed;

        protected virtual void OnKeyPressed(char key)
        {
            if (KeyPressed != null)
                KeyPressed(key);
        }

        public event System.Action<Keys> DialogKeyPressed;

        protected virtual void OnDialogKeyPressed(Keys key)
        {
            if (DialogKeyPressed != null)
                DialogKeyPressed(key);
        }

        public event System.Action<Tool> ToolRightClick;

        /// <summary>
        /// The menu is filled in this order: items contributed by the document for the tool's
        /// location, photometrics (if enabled), paste (if available), sketch information, then
        /// advanced options. Each group after the first is preceded by a separator. The same point
        /// is used to place the menu over the sketch pad and as the paste target.
        /// </summary>
        protected virtual void OnRightClick(System.Drawing.Point skecthPadLocation)
        {
            ContextMenuStrip myContext = new ContextMenuStrip();

            this.SketchPad.Document.OnContextMenu(new SketchObject.SketchMenuEventArgs(
                this.SketchPad,
                this.SketchPad.Document,
                this.Location,
                myContext));

            if (sketchPad.PhotometricsEnabled)
            {
                myContext.Items.Add(new ToolStripSeparator());
                this.AddPhotometricsContextMenu(myContext);
            }

            if (this.SketchPad.CanPaste)
            {
                myContext.Items.Add(new ToolStripSeparator());
                var pasteItem = myContext.Items.Add("Paste", Resources.Menu_Edit_Paste);
                pasteItem.Visible = this.SketchPad.CanPaste;
                pasteItem.Click += (a, b) =>
                {
                    this.SketchPad.Paste(skecthPadLocation);
                };
            }

            myContext.Items.Add(new ToolStripSeparator());
            // The sketch is marked dirty only when the information dialog is closed with OK.
            myContext.Items.Add(new ToolStripMenuItem("Sketch Information", Resources.Area, (a,b) => {
                if(this.SketchPad.ShowSketchInformationDialog() == DialogResult.OK)
                    this.SketchPad.Dirty = true;
            }));

            myContext.Items.Add(new ToolStripSeparator());
            this.AddAdvancedContextMenu(myContext);

            myContext.Show(this.SketchPad, skecthPadLocation);

            // ToolRightClick is raised after the menu has been asked to show, not when an item is
            // chosen.
            if (ToolRightClick != null)
                ToolRightClick(this);
            
        }

        private void About_Click(object sender, EventArgs e)
        {
            About About = new About();
            About.ShowDialog();
            About = null;
        }

        /// <summary>
        /// Add photometrics Context Menu
        /// </summary>
        private void AddPhotometricsContextMenu(ContextMenuStrip context)
        {
            ToolStripMenuItem myPhoto = new ToolStripMenuItem("Photometrics", Resources.InsertImage_Small);
            ToolStripMenuItem myRemove = new ToolStripMenuItem("Remove Image", null, (a,b) => {
                // Removal requires a Yes answer; No leaves the image in place.
                if (MessageBox.Show("Are you sure you want to remove the photometrics image?", "Photometrics", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    this.SketchPad.RemovePhotometricsImage();
                }
            });

            ToolStripMenuItem myInsert = new ToolStripMenuItem("Add Image", null, (a,b) => {
                this.SketchPad.AddPhotometricsImage(null);
            });

            if (this.SketchPad.Document.PhotoMetricsImage != null)
            {
                //add more options
                ToolStripMenuItem mySetScale = new ToolStripMenuItem("Set Scale", Resources.Ruler_Small, (a, b) =>
                {
                    this.SketchPad.SetPhotometricsScale();
                });

                ToolStripMenuItem mySetTransparency = new ToolStripMenuItem("Set Transparency", null);

                ToolStripMenuItem myMove = new ToolStripMenuItem("Move Image", null);

                // The labels map to ImageTransparency values from 255 for 100% down to 0 for Hide.
                ToolStripMenuItem myTransparency100 = new ToolStripMenuItem("100%", null, (a, b) =>
                {
                    this.SketchPad.Document.ImageTransparency = 255;
                });

                ToolStripMenuItem myTransparency75 = new ToolStripMenuItem("75%", null, (a, b) =>
                {
                    this.SketchPad.Document.ImageTransparency = 190;
                });

                ToolStripMenuItem myTransparency50 = new ToolStripMenuItem("50%", null, (a, b) =>
                {
                    this.SketchPad.Document.ImageTransparency = 130;
                });

                ToolStripMenuItem myTransparency25 = new ToolStripMenuItem("25%", null, (a, b) =>
                {
                    this.SketchPad.Document.ImageTransparency = 60;
                });

                ToolStripMenuItem myTransparency0 = new ToolStripMenuItem("Hide (0%)", null, (a, b) =>
                {
                    this.SketchPad.Document.ImageTransparency = 0;
                });

                // Each move step shifts the image by 50 units on one axis: Up subtracts 50 from Y
                // and Down adds 50, while Left and Right do the same on X. For example, an image
                // at (100, 200) moves to (50, 200) on Left.
                ToolStripMenuItem myMoveUp = new ToolStripMenuItem("Up", null, (a, b) =>
                {
                    this.SketchPad.Document.ImageLocation = new PointF(this.SketchPad.Document.ImageLocation.X,
                        this.SketchPad.Document.ImageLocation.Y - 50.0f);
                });

                ToolStripMenuItem myMoveDown = new ToolStripMenuItem("Down", null, (a, b) =>
                {
                    this.SketchPad.Document.ImageLocation = new PointF(this.SketchPad.Document.ImageLocation.X,
                        this.SketchPad.Document.ImageLocation.Y + 50.0f);
                });

                ToolStripMenuItem myMoveLeft = new ToolStripMenuItem("Left", null, (a, b) =>
                {
                    this.SketchPad.Document.ImageLocation = new PointF(this.SketchPad.Document.ImageLocation.X - 50.0f,
                        this.SketchPad.Document.ImageLocation.Y);
                });

                ToolStripMenuItem myMoveRight = new ToolStripMenuItem("Right", null, (a, b) =>
                {
                    this.SketchPad.Document.ImageLocation = new PointF(this.SketchPad.Document.ImageLocation.X + 50.0f,
                        this.SketchPad.Document.ImageLocation.Y);
                });

                myPhoto.DropDownItems.Add(mySetScale);

                myPhoto.DropDownItems.Add(mySetTransparency);
                myPhoto.DropDownItems.Add(myMove);

                mySetTransparency.DropDownItems.Add(myTransparency100);
                mySetTransparency.DropDownItems.Add(myTransparency75);
                mySetTransparency.DropDownItems.Add(myTransparency50);
                mySetTransparency.DropDownItems.Add(myTransparency25);
                mySetTransparency.DropDownItems.Add(myTransparency0);

                myMove.DropDownItems.Add(myMoveUp);
                myMove.DropDownItems.Add(myMoveDown);
                myMove.DropDownItems.Add(myMoveLeft);
                myMove.DropDownItems.Add(myMoveRight);
            }

            if (this.SketchPad.Document.PhotoMetricsImage == null)
                myPhoto.DropDownItems.Add(myInsert);
            else
                myPhoto.DropDownItems.Add(myRemove);

            context.Items.Add(myPhoto);
        }

        /// <summary>
        /// Builds the Advanced Options submenu with three entries: the About dialog, a version
        /// message box and the error information window.
        /// </summary>
        private void AddAdvancedContextMenu(ContextMenuStrip context)
        {
            System.Windows.Forms.ToolStripMenuItem myAdvancedOptions = new System.Windows.Forms.ToolStripMenuItem("Advanced Options", PriveNex.Properties.Resources.InsertImage_Small);
            var aboutItem = (System.Windows.Forms.ToolStripMenuItem)myAdvancedOptions.DropDownItems.Add("About Jalsalin™ PriveNex™");
            aboutItem.Click += this.About_Click;
            var versionItem = (System.Windows.Forms.ToolStripMenuItem)myAdvancedOptions.DropDownItems.Add("PriveNex Version Information", null);
            versionItem.Click += (sender, e2) =>
            {
                System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                var version = executingAssembly.GetName().Version;

                string s = "";

                // The message starts with a "Debugger" line only when a debugger is attached to
                // the process.
                if (System.Diagnostics.Debugger.IsAttached)
                    s += string.Format("{0}\n\n", "Debugger");

                // All four parts of the assembly version are shown, followed by the product
                // version and the location the assembly was loaded from.
                s += string.Format("File Version: v{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);
                s += "\n\n";
                s += "Product Version: " + Application.ProductVersion;
                s += "\n\n";
                s += "File Location: " + executingAssembly.CodeBase;
                s += "\n\n";

                MessageBox.Show(null, s, "About PriveNex", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            };

            var errorInformationItem = new System.Windows.Forms.ToolStripMenuItem("Error Information", null, (a, b) =>
            {
                // The debug window is disposed as soon as its modal dialog closes.
                using (var window = new DebugWindow(sketchPad))
                    window.ShowDialog();
            });

            myAdvancedOptions.DropDownItems.Add(errorInformationItem);

            context.Items.Add(myAdvancedOptions);
        }

        public event System.Action<Tool> ToolDown;

        /// <summary>
        /// startingLocation is set again from Location, so overrides that call the base still
        /// report the press point.
        /// </summary>
        protected virtual void OnDown(bool snapping)
        {
            startingLocation = this.Location;

            if (ToolDown != null)
                ToolDown(this);
        }

        public event System.Action<Tool> ToolUp;

        protected virtual void OnUp()
        {
            if (ToolUp != null)
                ToolUp(this);
        }

        public event PointSnapping StartMove;

        /// <summary>
        /// Does nothing if a move is already in progress. Otherwise it marks the move started and
        /// rebases lastLocation at the current location, so the next delta counts only from here.
        /// </summary>
        protected virtual void OnStartMove(bool snapping)
        {
            if (IsMoving)
                return;

            IsMoving = true;
            lastLocation = location;

            // StartMove receives the point where the tool went down, not the point where movement
            // was first detected.
            if (StartMove != null)
                StartMove(StartingLocation, snapping);

            SyncRulerWithSelection();
        }

        public event MoveBy Move;

        /// <summary>
        /// Both rulers must exist for anything to happen. While down, the top ruler takes the X
        /// values and the left ruler the Y values of the selection's ruler start and end;
        /// measurements are visible exactly while the tool is down.
        /// </summary>
        internal virtual void SyncRulerWithSelection()
        {
            if (this.SketchPad.TopRuler != null && this.SketchPad.LeftRuler != null)
            {
                if (this.IsDown)
                {
                    //Sync the ruler start and end with the Selection bounds
                    this.SketchPad.TopRuler.Start = sketchPad.Document.Selection.GetRulerStart().X;
                    this.SketchPad.TopRuler.End = sketchPad.Document.Selection.GetRulerEnd().X;

                    this.SketchPad.LeftRuler.Start = sketchPad.Document.Selection.GetRulerStart().Y;
                    this.SketchPad.LeftRuler.End = sketchPad.Document.Selection.GetRulerEnd().Y;
                }

                this.SketchPad.TopRuler.VisibleMeasurement = this.IsDown;
                this.SketchPad.LeftRuler.VisibleMeasurement = this.IsDown;
            }
        }

        /// <summary>
        /// A move is started lazily: the first location change while down calls OnStartMove, so a
        /// press and release without movement never raises StartMove or EndMove.
        /// </summary>
        protected virtual void OnMove(PointF p, bool snapping)
        {
            if (IsDown)
            {
                // The distance is the absolute offset of the current location from
                // startingLocation.
                distanceMovedSinceDown = Math.SubtractPoints(this.location, this.startingLocation);

                if (!IsMoving)
                {
                    OnStartMove(snapping);
                }
            }

            if (!suspended)
            {
                // Only the event is suppressed while suspended; distance and ruler updates still
                // happen.
                if (Move != null)
                    Move(p, snapping, Location);
            }

            SyncRulerWithSelection();
        }

        protected bool Suspended
        {
            get { return suspended; }
            set { suspended = value; }
        }

        

        public event System.Action<PointF> EndMove;

        /// <summary>
        /// Does nothing unless a move is in progress, so Up without movement skips EndMove. EndMove
        /// receives the final location.
        /// </summary>
        protected virtual void OnEndMove()
        {
            if (!IsMoving)
                return;

            IsMoving = false;

            if (EndMove != null)
                EndMove(Location);

            SyncRulerWithSelection();
        }

        /// <summary>
        /// Any positive wheel delta zooms in by 10%; zero or negative zooms out by 10%, always
        /// centred on the tool.
        /// </summary>
        protected virtual void OnMouseWheelScroll(int delta)
        {
            if (delta > 0)
                Zoom(0.1f, true);
            else
                Zoom(-0.1f, true);
        }

        /// <summary>
        /// factor is a relative change in magnification. It is turned into the inverse scale of the
        /// visible area, and a rectangle of that size is centred on the chosen point.
        /// </summary>
        public void Zoom(float factor, bool followTool)
        {
            float old = this.SketchPad.Magnification;
            float nuMagnification = old + factor * old;

            // Example: magnification 2 with factor 0.1 gives 2.2, so factor becomes 2/2.2 ≈ 0.909.
            // A 1000-pixel-wide pad then shows 500 × 0.909 ≈ 454.5 sketch units instead of 500.
            // With -0.1 the new magnification is 1.8 and the width becomes about 555.6.
            factor = old / nuMagnification;

            var zoomLocation = followTool ? Location : sketchPad.VisibleCenterCoordinate;

            float newWidth = factor * (this.SketchPad.Width / this.SketchPad.Magnification);
            float newHeight = factor * (this.SketchPad.Height / this.SketchPad.Magnification);
            this.SketchPad.ZoomTo(new RectangleF(zoomLocation.X - newWidth / 2, zoomLocation.Y - newHeight / 2, newWidth, newHeight));

            // After zooming on the tool, the cursor is moved back over the tool's position so it
            // stays under the pointer.
            if (followTool)
                this.SketchPad.PlaceCursorOverPoint(Location);
        }

        #region Properties

        protected float SecondsSinceLastDown
        {
            get
            {
                TimeSpan duration = DateTime.Now.Subtract(timeOfLastCallToDown);
                return (float)duration.TotalSeconds;
            }
        }

        /// <summary>
        /// PenEntering and PenLeaving run only on a real change, and before the field is updated,
        /// so inside them PenInRange still returns the old value.
        /// </summary>
        public bool PenInRange
        {
            get { return this.penInRange; }
            set
            {
                if (this.penInRange != value)
                {
                    if (value)
                        this.PenEntering();
                    else
                        this.PenLeaving();
                }

                this.penInRange = value;
            }
        }

        public virtual void PenEntering() { }

        /// <summary>
        /// When the pen leaves with strokes still waiting, the timer is stopped and the tick runs
        /// at once, so pending ink is interpreted without waiting for the delay.
        /// </summary>
        public virtual void PenLeaving()
        {
            if (this.inkingTimer.Enabled)
            {
                this.inkingTimer.Stop();
                this.inkingTimer_Tick(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Uses the last point of the stroke: it converts it from ink space to sketch pad pixels
        /// and then to sketch coordinates for the current tool's location. It then starts or
        /// restarts the debounce timer so that several strokes are interpreted together.
        /// </summary>
        internal virtual void HandleStroke(InkCollector collector, Stroke stroke)
        {
            System.Drawing.Point[] points = stroke.GetPoints();
            System.Drawing.Point lastPoint = points[points.Length - 1];
            using (Graphics g = Graphics.FromHwnd(this.sketchPad.Handle))
                collector.Renderer.InkSpaceToPixel(g, ref lastPoint);

            // This sets the location of the sketch pad's current tool, which is not necessarily
            // this instance.
            this.sketchPad.CurrentTool.Location = this.sketchPad.SketchPadPointToSketchPoint(lastPoint);
            this.locationOfLastPen = lastPoint;

            // A running timer is restarted, so every new stroke pushes interpretation back by a
            // full interval.
            if (this.inkingTimer.Enabled)
            {
                this.inkingTimer.Stop();
                this.inkingTimer.Start();
            }
            else
            {
                // The collector is stored only when a new batch starts. Removing the handler
                // before adding it keeps Tick subscribed exactly once, however many batches pass.
                this.inkCollector = collector;
                this.inkingTimer.Tick -= this.inkingTimer_Tick;
                this.inkingTimer.Tick += this.inkingTimer_Tick;
                this.inkingTimer.Interval = InkTool.DelayAfterStrokeForWallTool;
                this.inkingTimer.Enabled = true;
            }
        }

        protected PointF DistanceMovedSinceDown
        {
            get { return this.distanceMovedSinceDown; }
        }

        internal virtual Cursor UpCursor
        {
            get { return Cursors.Default; }
        }

        internal virtual Cursor DownCursor
        {
            get { return Cursors.Default; }
        }

        public SketchPad SketchPad
        {
            get { return this.sketchPad; }
        }

        #endregion

        protected virtual void Attach()
        {
            
        }

        internal virtual void Detach()
        {
            
        }


        private void sketchPad_KeyPress(object sender, KeyPressEventArgs e)
        {
            OnKeyPressed(e.KeyChar);
        }

        #region location details

        public PointF StartingLocation
        {
            get { return this.startingLocation; }
        }

        /// <summary>
        /// Clears the down and move flags and the reference points without raising EndMove or
        /// ToolUp, and hides the ruler measurements. location and DistanceMovedSinceDown are left
        /// as they are.
        /// </summary>
        internal virtual void Reset()
        {
            isMoving = false;
            isDown = false;

            startingLocation = new PointF(0, 0);
            lastLocation = new PointF(0, 0);

            if (this.SketchPad.TopRuler != null)
            {
                this.SketchPad.TopRuler.VisibleMeasurement = false;
                this.SketchPad.LeftRuler.VisibleMeasurement = false;
            }
        }

        [Description("The actual location of the tool, usually the location of the cursor")]
        public PointF Location
        {
            get { return this.location; }
            set { SetLocation(value, false); }
        }

        /// <summary>
        /// Reading snaps the current location to the document grid. Writing stores the value
        /// unchanged and only marks the move as snapping for the events.
        /// </summary>
        [Description("The location of the closest snap to the tools location. Setting this value will set the location of the tool but let all events know that it is in snapping mode.")]
        public PointF SnapLocation
        {
            get
            {
                return this.SketchPad.Document.SnapPointToGrid(this.location);
            }

            set
            {
                SetLocation(value, true);
            }
        }

        /// <summary>
        /// Every location change ends up in OnMove, whether or not the tool is down. While down, it
        /// also updates the distance from the press point and re-syncs the rulers.
        /// </summary>
        private void SetLocation(PointF value, bool snapping)
        {
            this.LastMoveSnapped = snapping;

            // lastLocation follows the previous location only during a move. Example: Down at
            // (10,10) leaves lastLocation at (10,10); moving to (15,10) gives delta (5,0) and
            // starts the move, which rebases lastLocation to (15,10). The next move to (20,10)
            // again gives (5,0).
            if (IsMoving)
            {
                this.lastLocation = this.location;
            }

            this.location = value;

            if (IsDown)
            {
                this.distanceMovedSinceDown = Math.SubtractPoints(value, this.startingLocation);

                // Locking on the tool serializes OnMove calls on this instance when locations are
                // set from more than one thread.
                lock (this)
                {
                    this.OnMove(Math.SubtractPoints(this.Location, this.lastLocation), snapping);
                }

                this.SyncRulerWithSelection();
            }
            else
            {
                lock (this)
                {
                    this.OnMove(Math.SubtractPoints(this.Location, this.lastLocation), snapping);
                }
            }
        }

        public bool IsDown
        {
            get { return isDown; }
        }

        protected bool IsMoving
        {
            get { return this.isMoving; }
            set { this.isMoving = value; }
        }

        #endregion



        /// <summary>
        /// Called by the timer or directly by PenLeaving. While the collector is still collecting,
        /// it returns without stopping the timer, so it tries again on the next tick.
        /// </summary>
        protected void inkingTimer_Tick(object sender, EventArgs e)
        {
            if (this.inkCollector.CollectingInk)
                return;

            ApplicationSettings.Debug.Trace(DateTime.Now.ToString() + " inkingTimer");

            this.inkingTimer.Stop();

            try
            {
                // If choosing a handler throws, the collected strokes are discarded and nothing is
                // handled.
                this.handler = this.DetermineInkHandler();
            }
            catch (Exception)
            {
                this.inkCollector.Ink.DeleteStrokes();
                return;
            }

            // With no handler, the strokes are left in the collector and join the next batch.
            if (this.handler == null)
                return;

            this.handler.HandleStrokes(this.SketchPad, this.inkCollector);

            // Strokes are cleared only after the handler has consumed them, and the pad is
            // repainted to remove the drawn ink.
            this.inkCollector.Ink.DeleteStrokes();
            this.sketchPad.Invalidate();
        }

        /// <summary>
        /// Precedence: a single-stroke tap, then a number written over a visible wall dimension
        /// label, then ink on a dimension label, then a wall point or note, and otherwise general
        /// wall drawing. The hit test uses the first point of the first stroke, converted to sketch
        /// coordinates.
        /// </summary>
        protected virtual InkHandler DetermineInkHandler()
        {
            var firstPoint = this.inkCollector.Ink.Strokes[0].GetPoint(0);
            this.inkCollector.Renderer.InkSpaceToPixel(Graphics.FromHwnd(this.inkCollector.Handle), ref firstPoint);

            float value = 0;
            bool hasNumericInput = HasNumericInput(this.inkCollector.Ink, out value);

            var hitItem = PointScreen.GetObjectAtPoint(this.SketchPad.Document, this.SketchPad.SketchPadPointToSketchPoint(firstPoint), false, new SketchObject[0], SketchPad.Magnification);

            //Tapping on an object to select it
            if (this.inkCollector.Ink.Strokes.Count == 1)
            {
                var strokeEndpoint = this.inkCollector.Ink.Strokes[0].GetPoint(this.inkCollector.Ink.Strokes[0].GetPoints().Length - 1);
                this.inkCollector.Renderer.InkSpaceToPixel(Graphics.FromHwnd(this.inkCollector.Handle), ref strokeEndpoint);

                // A single stroke whose ends are less than 4 pixels apart counts as a tap. A
                // snapping target gets its own handler; anything else, even when nothing was hit,
                // goes to ClickHandler.
                if (Math.Distance(firstPoint, strokeEndpoint) < 4.0f)
                {
                    if (hitItem is SnappingTarget)
                    {
                        return new WallSnappingHandler((SnappingTarget)hitItem);
                    }

                    return new ClickHandler(hitItem);
                }
            }

            //Could be trying to enter a dimension either precise or relative to the exisiting dimension for a Line (Wall)
            if (hasNumericInput)
            {
                // The ink's bounds are compared with each visible dimension label of every wall in
                // every area; the first wall found in that order receives the number as its new
                // length.
                var strokeBounds = this.GetStrokeBounds();

                //Find out if it the stroke overlays the dimension label of any Line (Wall)
                foreach (var area in this.SketchPad.Document.Areas)
                {
                    foreach (var wall in area.Lines)
                    {
                        if (wall.dimensionLabel.Visible)
                        {
                            if (strokeBounds.IntersectsWith(wall.dimensionLabel.Bounds))
                            {
                                return new WallLengthInkHandler(wall, value);
                            }
                        }
                    }
                }
            }


            if (hitItem is Label && hitItem.Parent is Line)
            {
                //Check if the dimension label of a Line (Wall)
                if (hitItem == ((Line)hitItem.Parent).dimensionLabel)
                {
                    // Lengths are in units, that is Length / UOM.PixelsPerUnit. Example: a
                    // 120-pixel wall at 12 pixels per unit is 10 units. "+" makes it 11, "-" makes
                    // it 9, "+2" makes it 12, "-3" makes it 7 (Abs accounts for the sign parsed
                    // into value), and a plain "4" sets it to 4.
                    if (this.inkCollector.Ink.Strokes.ToString() == "+")
                        return new WallLengthInkHandler((Line)hitItem.Parent, (float)(((Line)hitItem.Parent).Length / ((Line)hitItem.Parent).UOM.PixelsPerUnit + 1.0f));
                    else if (this.inkCollector.Ink.Strokes.ToString() == "-")
                        return new WallLengthInkHandler((Line)hitItem.Parent, (float)(((Line)hitItem.Parent).Length / ((Line)hitItem.Parent).UOM.PixelsPerUnit - 1.0f));
                    else if (hasNumericInput && this.inkCollector.Ink.Strokes.ToString().Substring(0, 1) == "+")
                    {
                        return new WallLengthInkHandler((Line)hitItem.Parent, (float)(((Line)hitItem.Parent).Length / ((Line)hitItem.Parent).UOM.PixelsPerUnit + value));
                    }
                    else if (hasNumericInput && this.inkCollector.Ink.Strokes.ToString().Substring(0, 1) == "-")
                    {
                        return new WallLengthInkHandler((Line)hitItem.Parent, (float)(((Line)hitItem.Parent).Length / ((Line)hitItem.Parent).UOM.PixelsPerUnit - System.Math.Abs(value)));
                    }
                    else if (hasNumericInput)
                    {
                        return new WallLengthInkHandler((Line)hitItem.Parent, value);
                    }
                }
            }

            //Check for a WallPoint angle
            if (hitItem is Point)
            {
                // A number written on a point showing its angle sets that angle. Otherwise the
                // point is selected and drawing continues as a wall.
                if (hasNumericInput && ((Point)hitItem).ShowingAngle)
                    return new WallAngleInkHandler((Point)hitItem, value);
                else
                {
                    hitItem.Select();

                    return new WallInkHandler();
                }
            }
            else if (hitItem is Note)
                return new LabelEditingInkHandler((Label)hitItem);

            return new WallInkHandler();
        }

        /// <summary>
        /// Converts the top-left and bottom-right corners of the ink's bounding box separately,
        /// through pixels into sketch coordinates. The result is therefore comparable with label
        /// bounds at any zoom.
        /// </summary>
        private RectangleF GetStrokeBounds()
        {
            var bounds = this.inkCollector.Ink.Strokes.GetBoundingBox();

            var xy = bounds.Location;
            this.inkCollector.Renderer.InkSpaceToPixel(Graphics.FromHwnd(this.inkCollector.Handle), ref xy);
            var XY = this.SketchPad.SketchPadPointToSketchPoint(xy);
            
            var xy2 = new System.Drawing.Point(bounds.Right, bounds.Bottom);
            this.inkCollector.Renderer.InkSpaceToPixel(Graphics.FromHwnd(this.inkCollector.Handle), ref xy2);
            var X2Y2 = this.SketchPad.SketchPadPointToSketchPoint(xy2);

            return new RectangleF(XY, new SizeF(X2Y2.X - XY.X, X2Y2.Y - XY.Y));
        }

        /// <summary>
        /// The handler chosen by the latest timer tick.
        /// </summary>
        private InkHandler handler;

        /// <summary>
        /// Runs the default recognizer biased toward numbers over all strokes. It returns true only
        /// when recognition reports no error and the top result parses as a float; for example
        /// "12.5" yields 12.5. On false, val is 0.
        /// </summary>
        public static bool HasNumericInput(Ink ink, out float val)
        {
            val = 0;

            // modifying something, interpret it as length of a wall
            Recognizer recognizer = new Recognizers().GetDefaultRecognizer();

            RecognizerContext StrokeContext = recognizer.CreateRecognizerContext();

            StrokeContext.Factoid = Factoid.Number;

            StrokeContext.Strokes = ink.Strokes;

            // Marks the ink as complete, so the recognizer treats the strokes as a finished input
            // before Recognize.
            StrokeContext.EndInkInput();

            RecognitionStatus Recognize_pResult;

            RecognitionResult pResult = StrokeContext.Recognize(out Recognize_pResult);

            if (Recognize_pResult != RecognitionStatus.NoError)
                return false;

            float temp = 0;
            if (!float.TryParse(pResult.TopString, out temp))
                return false;

            val = temp;

            return true;
        }

        protected bool LastMoveSnapped
        {
            get { return lastMoveSnapped; }
            set { lastMoveSnapped = value; }
        }

        #endregion

        internal SketchPad sketchPad;
        /// <summary>
        /// Set by HandleStroke at the start of a stroke batch and read by the tick,
        /// DetermineInkHandler and GetStrokeBounds.
        /// </summary>
        protected InkCollector inkCollector;
    }
}
