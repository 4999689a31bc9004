/*
 * Draws walls as connected lines on the sketch pad, either as freeform interior lines or as lines
 * of a perimeter area. A press creates the current `line`, attached to a free existing point or
 * placed in a new area, and shows a temporary length label and rise-and-run rulers. Moves update
 * the label, and the release clears those helpers and may split or extend a neighbouring closed
 * area. In click-click mode the release at once starts the next line from the free end. Typed text
 * such as "12x10" or "6@4" builds rectangles or regular polygons, and keys change arcs, close the
 * area, undo or redo.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using PointF = System.Drawing.PointF;
using Keys = System.Windows.Forms.Keys;

namespace PriveNex.Tools
{
    /// <summary>
    /// Keeps the current `line` and the click-click flags across calls, so the press, move, release
    /// and key handlers must run in that order for a line to be started, stretched and finished.
    /// </summary>
    public class WallTool : KeyboardTool
    {
        /// <summary>
        /// Walks the walls of an area by following connected points from one line to the next.
        /// </summary>
        private class LineEnumerator
        {
            /// <summary>
            /// Starts at the line given to the constructor and changes only through the navigation
            /// methods below.
            /// </summary>
            private Line currentLine;
            public LineEnumerator(Line line)
            {
                this.currentLine = line;
            }

            public Line Current
            {
                get
                {
                    return this.currentLine;
                }
            }

            /// <summary>
            /// Jumps to the first line of the area that owns the current line, whatever the current
            /// position is.
            /// </summary>
            public void First()
            {
                this.currentLine = this.currentLine.ParentArea.StartingLine;
            }

            public void Last()
            {
                this.currentLine = this.currentLine.ParentArea.EndingLine;
            }

            /// <summary>
            /// Follows the end point's connection to the next line. When the end is free, it
            /// returns false and stays on the current line.
            /// </summary>
            public bool MoveNext()
            {
                if (Current.End.ConnectedPoint == null)
                    return false;
                this.currentLine = Current.End.ConnectedPoint.ParentLine;
                return true;
            }

            /// <summary>
            /// Mirrors MoveNext by going through the start point. It returns false at an
            /// unconnected start.
            /// </summary>
            public bool MoveBack()
            {
                if (Current.Start.ConnectedPoint == null)
                    return false;
                this.currentLine = Current.Start.ConnectedPoint.ParentLine;
                return true;
            }
        }

        /// <summary>
        /// Picks which way CreateAreaFromSplittingChain walks the existing area. Forward follows
        /// end-point connections from the ending line and Backward follows start-point connections.
        /// </summary>
        private enum SplitDirection
        {
            Forward,
            Backward
        }

        /// <summary>
        /// Temporary red label that shows the current line's length while dragging. It is deleted
        /// on release and rebuilt on each press.
        /// </summary>
        private Label lengthLabel;
        /// <summary>
        /// The wall being drawn. It is null between lines, and the key, wheel and ruler handlers do
        /// nothing to it while it is null.
        /// </summary>
        protected Line line;
        private RiseAndRunLine leftAndRightRuler;
        private RiseAndRunLine topAndBottomRuler;
        /// <summary>
        /// Used only for interior walls, whose press makes a freeform line in place of an area
        /// line.
        /// </summary>
        private FreeformLine freeformLine;
        private bool interiorWalls;

        /// <summary>
        /// Last line whose area was still open after a release. It is exposed through LastLine.
        /// </summary>
        private Line lastLine;

        /// <summary>
        /// Interior-wall tools get their own ink handler, and all others defer to the base tool.
        /// </summary>
        protected override InkHandler DetermineInkHandler()
        {
            if (this.InteriorWalls)
                return new InteriorWallHandler();
            return base.DetermineInkHandler();
        }

        /// <summary>
        /// Whether or not the tool supports drawing using Ink
        /// </summary>
        public override bool InkingSupported { get { return true; } }

        /// <summary>
        /// Acts only when both rulers exist. While the mouse is down and a line exists, the top
        /// ruler shows the line's X range and the left ruler its Y range, and the measurement is
        /// visible only while down.
        /// </summary>
        internal override void SyncRulerWithSelection()
        {
            if (SketchPad.TopRuler != null &&
                SketchPad.LeftRuler != null)
            {
                if (this.IsDown)
                {
                    if (line != null)
                    {


                        SketchPad.TopRuler.Start = line.Start.X;
                        SketchPad.TopRuler.End = line.End.X;

                        SketchPad.LeftRuler.Start = line.Start.Y;
                        SketchPad.LeftRuler.End = line.End.Y;

                    }
                }



                SketchPad.TopRuler.VisibleMeasurement = this.IsDown;
                SketchPad.LeftRuler.VisibleMeasurement = this.IsDown;
            }
        }

        internal override System.Windows.Forms.Cursor UpCursor
        {
            get
            {
                return System.Windows.Forms.Cursors.Cross;
            }
        }
        internal override System.Windows.Forms.Cursor DownCursor
        {
            get
            {
                return System.Windows.Forms.Cursors.Cross;
            }
        }

        /// <summary>
        /// When set, releasing a line immediately starts a new one at its free end, so walls can be
        /// placed with one click per corner.
        /// </summary>
        private bool usingClickClick = false;
        /// <summary>
        /// Records that a press arrived while the tool was already moving in click-click mode, so a
        /// later drag can be told apart from a plain click.
        /// </summary>
        private bool downWhileMoving = false;
        /// <summary>
        /// Becomes true once the pointer moves after such a press. OnUp reads it to decide whether
        /// the gesture was a drag.
        /// </summary>
        private bool movedAfterDownWhileMoving = false;
        /// <summary>
        /// A drag from a click-click press that lasts longer than this many seconds leaves
        /// click-click mode, for example a 0.8 s drag exits and a 0.3 s drag does not.
        /// </summary>
        internal static float SECONDS_TO_DRAG_TO_EXIT_CLICK_CLICK = 0.5f;

        /// <summary>
        /// Tells SplitAreaScreen which list to fill. AutoComplete sets it to true before screening
        /// the chain's start point and to false before screening its end point.
        /// </summary>
        private bool LookupStartLines = true;

        private List<Line> StartLines = new List<Line>();
        private List<Line> EndLines = new List<Line>();

        /// <summary>
        /// Set by the space bar while drawing. It hides the dimension label of the line being
        /// finished and is cleared by every DoUp.
        /// </summary>
        private bool spaceBarPressedDuringWallDrawing = false;

        /// <summary>
        /// Clears any selection so that the first press starts from a clean state.
        /// </summary>
        public WallTool(SketchPad sketchPad, bool interior)
            : base(sketchPad)
        {
            this.interiorWalls = interior;
            sketchPad.Document.DeselectAll();
        }

        /// <summary>
        /// Routes the tool's move events to the document selection, so moving points with this tool
        /// moves the selected objects.
        /// </summary>
        protected override void Attach()
        {
            this.StartMove += new PointSnapping(this.SketchPad.Document.Selection.StartMove);
            this.EndMove += new Action<PointF>(this.SketchPad.Document.Selection.EndMove);
            this.Move += new MoveBy(this.SketchPad.Document.Selection.MoveBy);
            base.Attach();
        }

        /// <summary>
        /// The removal works with newly built delegates because delegates compare equal when they
        /// share the same target and method.
        /// </summary>
        internal override void Detach()
        {
            this.StartMove -= new PointSnapping(this.SketchPad.Document.Selection.StartMove);
            this.EndMove -= new Action<PointF>(this.SketchPad.Document.Selection.EndMove);
            this.Move -= new MoveBy(this.SketchPad.Document.Selection.MoveBy);
            base.Detach();
        }

        public bool InteriorWalls
        {
            get
            {
                return interiorWalls;
            }
        }

        /// <summary>
        /// The undo point is saved before anything is created and the selection is cleared, so the
        /// new wall's objects are the only change after it.
        /// </summary>
        protected override void OnDown(bool snapping)
        {
            Sketch sketch = this.SketchPad.Document;

            this.SketchPad.SaveUndoPoint("Created Wall");

            this.SketchPad.Document.DeselectAll();

            base.OnDown(snapping);


            if (InteriorWalls)
            {
                // An interior wall starts as a freeform line at the snapped starting location. Its
                // end is selected so that later moves drag it.
                freeformLine = new FreeformLine(SketchPad.Document, SketchPad.Document.Snap(PointF.Empty, StartingLocation, null, null, false, true));
                freeformLine.End.Select();

            }
            else
            {
                if (lengthLabel != null)
                {
                    lengthLabel.Delete();
                }
                // Label offset and font size are divided by the magnification to keep them a
                // constant size on screen, for example 10 / 2 gives a 5-unit font at 2x zoom.
                lengthLabel = new Label(SketchPad.Document);
                lengthLabel.IsTempObject = true;
                lengthLabel.FontColor = System.Drawing.Color.Red;
                lengthLabel.OffsetLocation = new System.Drawing.PointF(-10 / SketchPad.Magnification, 10 / SketchPad.Magnification);
                lengthLabel.Font = new System.Drawing.Font(lengthLabel.Font.FontFamily, 10.0F / SketchPad.Magnification);

                // Looks for an existing point under the cursor. A point with no connection lets
                // the new line continue that point's area from it.
                SketchObject toSnapTo = PointScreen.GetObjectAtPoint(SketchPad.Document, this.Location, true, null, SketchPad.Magnification);

                if (toSnapTo != null && ((Point)toSnapTo).ConnectedPoint == null)
                {
                    Point p = (Point)toSnapTo;
                    line = new Line(((Point)toSnapTo).ParentArea, p, p.Location); // Snapping to existing line.
                    this.SetUpRiseAndRunLines(false);
                }
                else
                {
                    // Without a free point to join, the line starts a new area at the grid-snapped
                    // location.
                    Area area = new Area(SketchPad.Document);


                    PointF loc = SketchPad.Document.Snap(PointF.Empty, this.Location, null, null, false, true);

                    line = new Line(area, loc);
                    this.SetUpRiseAndRunLines(false);

                }
                // If the line is deleted elsewhere, line_Deleted drops the tool's reference to it
                // and its helpers.
                line.Deleted += new Action<SketchObject>(line_Deleted);
                Response("Hold SHIFT to toggle snap to angle. Hold CTRL to toggle snap to grid. Mouse wheel arcs.");

                // The dimension label stays hidden while dragging, and OnUp decides whether to
                // show it.
                line.DimensionLabelVisible = false;
            }
        }

        public Line LastLine
        {
            get { return this.lastLine; }
        }

        public Line CurrentLine
        {
            get { return line; }
        }

        /// <summary>
        /// Updates the rise-and-run rulers on every move, even when not drawing.
        /// </summary>
        protected override void OnMove(PointF p, bool snapping)
        {
            this.SketchPad.Document.DisplayRiseAndRunRulersOnSketch(this.Location, this.line, null);

            if (IsDown)
            {


                // Marks that the pointer moved after a press made while already moving. It stays
                // false for ordinary presses.
                movedAfterDownWhileMoving = this.downWhileMoving;

                base.OnMove(p, snapping);


                if (lengthLabel != null && line != null)
                {
                    // The label shows the length in the document's units, follows the line's angle
                    // and sits at the moving end. The 3/4-width shift keeps it beside the end
                    // point and not on top of it.
                    lengthLabel.Text = line.UOM.LengthMeasure(line.Length);
                    lengthLabel.OffsetAngleInDegrees = line.AngleAsDegrees;
                    lengthLabel.OffsetLocation = line.End.Location;
                    lengthLabel.OffsetLocationAdjustment = new PointF(lengthLabel.Bounds.Width * (3.0F / 4), -1 * lengthLabel.Bounds.Height + 10 / SketchPad.Magnification);
                }
            }
        }

        /// <summary>
        /// Before the base press runs, it records whether the click landed mid-line in click-click
        /// mode, which OnUp uses to detect a drag.
        /// </summary>
        public override void Down(bool snapping)
        {
            this.downWhileMoving = IsMoving && usingClickClick;

            base.Down(snapping);
        }

        public override string HelpText
        {
            get
            {
                return "Wall Tool: Use this tool to draw the perimeter of the area you wish to calculate.";
            }
        }


        /// <summary>
        /// Finishes a line. It decides whether click-click continues, clears helpers, sets the
        /// dimension label, may auto-split areas, then either starts the next line or drops the
        /// current one.
        /// </summary>
        protected override void OnUp()
        {


            #region Click-click-stop code
            // Only a press made during click-click, followed by movement and held longer than
            // SECONDS_TO_DRAG_TO_EXIT_CLICK_CLICK, counts as a drag that ends click-click.
            if (this.downWhileMoving)
            {
                if (this.movedAfterDownWhileMoving) // Looking for a drag... E.g. down,move,up
                {
                    if (this.SecondsSinceLastDown > SECONDS_TO_DRAG_TO_EXIT_CLICK_CLICK)
                    {
                        usingClickClick = false;
                    }


                }
            }

            // Both flags are reset on every release so that the next gesture is judged on its own.
            movedAfterDownWhileMoving = false;
            downWhileMoving = false;
            #endregion

            if (this.lengthLabel != null)
            {
                this.lengthLabel.Delete();
            }

            // Passing true removes both rulers even though the line still exists.
            SetUpRiseAndRunLines(true);

            if (line != null && line.Parent != null)
            {
                #region Turn off measurments if not temporary line
                // The label is shown only when the area's line template shows dimensions, and it
                // is hidden when space was pressed during the drag. Symbol tools skip this step.
                if (!(this is SymbolTool))
                {
                    if (((Area)line.Parent).LineTemplate.DimensionLabelVisible)
                    {
                        line.DimensionLabelVisible = !spaceBarPressedDuringWallDrawing;
                    }

                }

                #endregion
            }

            // Auto-splitting may delete the current line's area and clear `line`, which the null
            // checks below allow for.
            if (ApplicationSettings.AutoSplitAreas)
            {
                AutoComplete();
            }

            base.OnUp();
                         // Need to do this because otherwise we won't be able to click the line we just added.
            if (this.SketchPad != null)
            {
                this.SketchPad.Document.DeselectAll();
            }

            // A line in an area that is not yet closed is remembered and selected, so the next
            // wall can continue from it.
            if (line != null && !line.ParentArea.Continuous)
            {
                this.lastLine = line;
                line.Select();
            }

            if (usingClickClick) // Allows you to click the next point and it will also draw the next line.
            {
                if (line != null)
                {
                    // Continues from whichever end is still free, the end first. Moving Location
                    // there and calling Down starts the new line exactly at that end.
                    if (line.End.ConnectedPoint == null)
                    {
                        Location = line.End.Location;

                        line.DimensionLabelVisible = !spaceBarPressedDuringWallDrawing;

                        ResetLine(true);
                        Down(false);
                        Response("Click-Click Mode Active: Press ESCAPE to exit click-click mode.");
                    }
                    else if (line.Start.ConnectedPoint == null)
                    {

                        Location = line.Start.Location;

                        line.DimensionLabelVisible = !spaceBarPressedDuringWallDrawing;

                        ResetLine(true);
                        Down(false);
                        Response("Click-Click Mode Active: Press ESCAPE to exit click-click mode.");
                    }
                    else
                    {
                        usingClickClick = false;
                    }
                }
                else
                {
                    usingClickClick = false;
                }

            }
            else
            {
                // Outside click-click mode the line is released after removing zero-length lines
                // from its area.
                ResetLine(true);

            }



        }

        /// <summary>
        /// Tries to use the open chain just drawn to split or extend a closed area. It stops at the
        /// first pair of lines that succeeds.
        /// </summary>
        private void AutoComplete()
        {
            if (line == null) return;


            // The chain's first start point and last end point are screened separately. Each call
            // fills one list through SplitAreaScreen, chosen by LookupStartLines.
            Area splittingChain = line.ParentArea;
            PointF sP = line.ParentArea.StartingLine.Start.Location;
            PointF eP = line.ParentArea.EndingLine.End.Location;
            StartLines.Clear();
            LookupStartLines = true;
            PointScreen.GetObjectAtPoint(this.SketchPad.Document, sP, new PointScreen.PointScreenFilter(SplitAreaScreen));
            EndLines.Clear();
            LookupStartLines = false;
            PointScreen.GetObjectAtPoint(this.SketchPad.Document, eP, new PointScreen.PointScreenFilter(SplitAreaScreen));

            // Only pairs whose lines belong to the same area are tried. For example, start lines
            // {A1, B1} and end lines {A2} test only A1 with A2 when A1 and A2 share an area.
            foreach (Line startLine in StartLines)
            {
                foreach (Line endLine in EndLines)
                {
                    if (startLine.ParentArea == endLine.ParentArea)
                    {
                        if (DoSplitOrAddition(startLine, endLine, splittingChain))
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// Screening filter that keeps only straight lines of closed areas other than the one being
        /// drawn. Arcs and open areas are never split.
        /// </summary>
        private void SplitAreaScreen(PointScreen ps, SketchObject obj, PointF p)
        {
            if (!(obj is Line))
                return;
            if (!((Line)obj).ParentArea.Continuous)
                return;
            if (((Line)obj).ArcHeight != 0)
                return;
            if ((Area)obj.Parent != line.ParentArea)
            {
                if (LookupStartLines)
                {
                    StartLines.Add((Line)obj);
                }
                else
                {
                    EndLines.Add((Line)obj);
                }
            }

        }

        /// <summary>
        /// Returns false without changing anything when the chain cannot split the area, and true
        /// after replacing the areas.
        /// </summary>
        private bool DoSplitOrAddition(Line startLine, Line endLine, Area splittingChain)
        {

            // A chain whose ends meet is already closed, so it cannot split another area.
            if (splittingChain.StartPoint.Location == splittingChain.EndPoint.Location)
                return false;
            // A single line that starts and ends on the same wall cannot divide the area.
            if (splittingChain.Lines.Count == 1 && startLine == endLine)
                return false;

            // A single line lying along any existing wall, meaning both its ends are at distance 0
            // from that wall, would only duplicate the wall.
            if (splittingChain.Lines.Count == 1)
            {
                for (int i = 0; i < startLine.ParentArea.Lines.Count; i++)
                {
                    if (startLine.ParentArea.Lines[i].DistanceToLine(splittingChain.Lines[0].Start.Location) == 0 &&
                        startLine.ParentArea.Lines[i].DistanceToLine(splittingChain.Lines[0].End.Location) == 0)
                        return false;
                }
            }
            // Undo is paused after one "Splitting Area" point, so the deletions and creations
            // below undo as a single step.
            this.sketchPad.SaveUndoPoint("Splitting Area");
            sketchPad.UndoPaused = true;
            if (startLine.ParentArea != endLine.ParentArea)
                throw new Exception("Cannot add addition. The two end points are not part of the same area.");
            if (splittingChain.Continuous)
                throw new Exception("Only partial areas can cause splits.");

            Area areaBeingSplit = startLine.ParentArea;

            // The current line belongs to the chain, which is deleted below, so the reference is
            // dropped without the zero-length check.
            ResetLine(false);
            sketchPad.Document.DeselectAll();

            // Builds the two candidate areas made of the chain plus each way around the existing
            // area, then removes the chain itself.
            Area[] splits = Get2AreasFromSplittingChain(startLine, endLine, splittingChain);
            splittingChain.Delete();

            // Compares the two candidates with the original size. For example, candidates of 60
            // and 40 against an original of 100 differ by 0, so the original area is deleted and
            // both candidates stay.
            float differenceInArea = System.Math.Abs(splits[0].Size + splits[1].Size - areaBeingSplit.Size);
            if (differenceInArea < 0.1)
            {
                // Split area is too small to show up,
                //So we are bulding an addition.
                startLine.ParentArea.Delete();
            }
            else if (splits[0].Size > splits[1].Size)
            {
                // Otherwise the larger candidate is deleted and the smaller one kept. For example,
                // with candidates of 130 and 30 the first is removed and the properties of the
                // second are shown.
                splits[0].Delete();
                splits[1].ShowProperties();
            }
            else
            {
                splits[1].Delete();
                splits[0].ShowProperties();
            }




            sketchPad.UndoPaused = false;

            return true;
        }

        /// <summary>
        /// Counts segments of nonzero length in a point path. For example [A, A, B, C] gives 2,
        /// because the repeated A adds no line.
        /// </summary>
        private int CountLines(List<PointF> list)
        {
            int i = 0;
            for (int n = 1; n < list.Count; n++)
            {
                if (list[n] != list[n - 1])
                    i++;
            }
            return i;
        }

        /// <summary>
        /// Passes an empty arc list, since the capacity does not add elements, so every added line
        /// stays straight and the template prompt stays enabled.
        /// </summary>
        private void PerformAddition(List<PointF> path, Area area)
        {
            PerformAddition(path, new List<double>(path.Count), area, true);
        }

        /// <summary>
        /// Extends an open area by chaining a line from its current last point to each path point
        /// in turn, then closes the area.
        /// </summary>
        internal static void PerformAddition(List<PointF> path, List<double> arcHeights, Area partialArea, bool promptForTemplate)
        {
            Point startPoint = partialArea.EndingLine.End;
            int firstLine = 0;
            Line newLine = null;
            foreach (PointF p in path)
            {
                newLine = new Line(partialArea, startPoint, p);

                // Arc heights are matched by index and applied with the sign flipped. With arcs
                // [5] and a path of two points, the first new line gets arc -5 and the second
                // stays straight.
                if (firstLine >= 0 && firstLine <= arcHeights.Count - 1)
                {
                    newLine.ArcHeight = -1 * arcHeights[firstLine];
                }

                startPoint = newLine.End;
                firstLine++;
            }

            // Marking the template as initialized when no prompt is wanted lets CompleteArea
            // finish without asking for one.
            if (!promptForTemplate)
                partialArea.templateHasBeenInitialized = true;
            partialArea.CompleteArea();
        }

        /// <summary>
        /// Both candidate areas inherit the original area's template, so they keep its wall and
        /// display settings.
        /// </summary>
        internal static Area[] Get2AreasFromSplittingChain(Line startingLine, Line endingLine, Area splittingChain)
        {
            if (startingLine.ParentArea != endingLine.ParentArea)
                throw new Exception("Invalid Split");

            Area addition = startingLine.ParentArea.Template;

            Line[] lineList = splittingChain.GetLinesInOrder();


            Area split1 = CreateAreaFromSplittingChain(splittingChain, startingLine, endingLine, SplitDirection.Forward);
            Area split2 = CreateAreaFromSplittingChain(splittingChain, startingLine, endingLine, SplitDirection.Backward);


            split1.Template = addition;
            split2.Template = addition;

            return new Area[] { split1, split2 };

        }

        /// <summary>
        /// Builds one closed area from the splitting chain plus part of the existing area, walking
        /// in the given direction from the ending line back to the starting line.
        /// </summary>
        private static Area CreateAreaFromSplittingChain(Area splittingChain, Line startingLine, Line endingLine, SplitDirection splitDirection)
        {
            List<PointF> points = new List<PointF>();
            List<double> arcHeights = new List<double>();
            Line[] lineList = splittingChain.GetLinesInOrder();

            // Collects the chain's first start point and then each line's end, so points[n] and
            // arcHeights[n - 1] describe the same segment.
            points.Add(lineList[0].Start.Location);
            foreach (Line line in lineList)
            {
                points.Add(line.End.Location);
                arcHeights.Add(line.ArcHeight);
            }


            bool onlyLineInTheCycle = false;
            // When both chain ends touch the same wall, one direction only closes the chain back
            // on itself. Which direction that is depends on which chain end lies farther from that
            // wall's end point.
            if (startingLine == endingLine)
            {
                float distOfSplittingChainToStartingLine = Math.Distance(splittingChain.EndingLine.End.Location, startingLine.End.Location);
                float distOfSplittingChainFromStartingLine = Math.Distance(splittingChain.StartingLine.Start.Location, startingLine.End.Location);
                if (splitDirection == SplitDirection.Forward && distOfSplittingChainToStartingLine > distOfSplittingChainFromStartingLine)
                {
                    onlyLineInTheCycle = true;
                }

                if (splitDirection == SplitDirection.Backward && distOfSplittingChainToStartingLine < distOfSplittingChainFromStartingLine)
                {
                    onlyLineInTheCycle = true;
                }
            }

            // In that case the area is the chain closed by one straight line back to its first
            // point.
            if (onlyLineInTheCycle)
            {
                points.Add(splittingChain.StartingLine.Start.Location);
                arcHeights.Add(0);
            }
            else
            {
                // Walks the closed area through its connections, which SplitAreaScreen guarantees
                // exist because only closed areas are screened. For example Forward from E adds
                // E.End, then the next line's end, and so on until reaching the starting line.
                Line currLine = endingLine;
                while (true)
                {
                    if (splitDirection == SplitDirection.Forward)
                    {
                        points.Add(currLine.End.Location);
                        arcHeights.Add(currLine.ArcHeight);
                        currLine = currLine.End.ConnectedPoint.ParentLine;
                    }
                    else
                    {
                        points.Add(currLine.Start.Location);
                        arcHeights.Add(currLine.ArcHeight);
                        currLine = currLine.Start.ConnectedPoint.ParentLine;
                    }

                    if (currLine == startingLine)
                    {
                        // Reaching the starting line closes the shape back to the chain's first
                        // point.
                        points.Add(lineList[0].Start.Location);
                        arcHeights.Add(currLine.ArcHeight);
                        break;
                    }

                }
            }

            Conversion.AreaBuilder areaResult = new Conversion.AreaBuilder(splittingChain.ParentSketch);

            // Builds the area point by point. The final point is flagged as the last so the
            // builder can close the shape.
            areaResult.SetAreaStartingPoint(points[0]);
            for (int n = 1; n < points.Count; n++)
            {
                bool lastLine = n == points.Count - 1;


                areaResult.AddNextPoint(points[n], true, lastLine);
                if (arcHeights[n - 1] != 0)
                {
                    float curveHeight = (float)arcHeights[n - 1];
                    // Walking Backward reverses the direction of each wall of the target area, so
                    // its arc sign is flipped to keep the bulge on the same side.
                    if (splitDirection == SplitDirection.Backward && n - 1 >= lineList.Length)
                        curveHeight = -1 * curveHeight;
                    areaResult.ArcLastLine(curveHeight, false);
                }
            }
            return areaResult.GetArea();
        }

        /// <summary>
        /// Any character key turns click-click mode on, so typed input keeps the drawing sequence
        /// going.
        /// </summary>
        protected override void OnKeyPressed(char key)
        {
            usingClickClick = true;

            if (key.ToString() == "=" || key.ToString() == "+")
            {
                if (line != null)
                {
                    // "+" or "=" adds one unit of arc height, and "-" or "_" removes one.
                    line.ArcHeight += this.SketchPad.Document.UOM.PixelsPerUnit;
                }
            }

            if (key.ToString() == "_" || key.ToString() == "-")
            {
                if (line != null)
                {
                    line.ArcHeight -= this.SketchPad.Document.UOM.PixelsPerUnit;
                }
            }


            if (key.ToString().ToLower() == "p")
            {
                SwapPOB(); // P or B (Start or End)
            }

            // "a" closes the area while drawing. It needs at least three lines, or two lines with
            // a nonzero arc between them, since two straight lines cannot enclose anything.
            if (key.ToString().ToLower() == "a")
            {
                if (IsDown && line != null)
                {
                    Point startPointOfCurrentLine;
                    Point endPointOfCurrentLine;
                    Area currentArea = line.ParentArea;
                    System.Diagnostics.Debug.Assert(currentArea != null, "Area expected to not be null");
                    if (currentArea.Lines.Count > 2 ||
                        (currentArea.Lines.Count == 2 && System.Math.Abs(currentArea.Lines[0].ArcHeight) + System.Math.Abs(currentArea.Lines[1].ArcHeight) > 0))
                    {
                        // Works out which free end the current line is on and which free end is at
                        // the opposite end of the chain, then moves the tool there and releases.
                        // The asserts expect the two ends to be joined afterwards.
                        if (line == currentArea.StartingLine)
                        {
                            startPointOfCurrentLine = line.Start;
                            endPointOfCurrentLine = currentArea.EndingLine.End;
                        }
                        else
                        {
                            System.Diagnostics.Debug.Assert(line == currentArea.EndingLine, "Line is not starting line or ending line");
                            startPointOfCurrentLine = line.End;
                            endPointOfCurrentLine = currentArea.StartingLine.Start;

                        }
                        System.Diagnostics.Debug.Assert(startPointOfCurrentLine.ConnectedPoint == null, "Connected Point expected to be null");
                        System.Diagnostics.Debug.Assert(endPointOfCurrentLine.ConnectedPoint == null, "Connected Point expected to be null");

                        Location = endPointOfCurrentLine.Location;
                        this.SketchPad.PlaceCursorOverPoint(this.Location);
                        Up();
                        System.Diagnostics.Debug.Assert(endPointOfCurrentLine.ConnectedPoint == startPointOfCurrentLine);
                    }
                }
                else if (!IsDown && line != null)
                {
                    // When not drawing, "a" completes the area of the remembered line directly.
                    line.ParentArea.CompleteArea();
                }
            }

            base.OnKeyPressed(key);
        }

        /// <summary>
        /// Ends the current line and drops it after the zero-length check, so the next press starts
        /// a new line.
        /// </summary>
        private void SwapPOB()
        {
            if (line == null)
                return;

            Line tempLine = line;

            Up();
            ResetLine(true);
        }

        /// <summary>
        /// Like OnKeyPressed, this turns click-click on first. Delete and Insert turn it off again.
        /// </summary>
        protected override void OnDialogKeyPressed(Keys key)
        {
            usingClickClick = true;

            if (key == Keys.Delete)
            {
                usingClickClick = false;

                // Delete calls the base Up, which skips the click-click hold in DoUp, then undoes
                // and drops the line.
                base.Up();
                this.SketchPad.Undo(true);
                ResetLine(true);
            }

            if (key == Keys.Insert)
            {
                usingClickClick = false;
                Up();
                this.SketchPad.Redo(true);
                ResetLine(true);
            }
            // "B" needs the current line joined at its start to a line that is itself joined at
            // its start. It repeats the earlier wall's length and turn by placing the cursor at
            // that distance and angle from the current start point.
            if (key == Keys.B)
            {
                if (isDown) //only works while they are drawing something
                {
                    if (line != null)
                    {
                        if (line.Start.ConnectedPoint != null)
                        {
                            if (line.Start.ConnectedPoint.ParentLine.Start.ConnectedPoint != null)
                            {
                                PointF p1 = line.Start.Location;
                                Line l1 = line.Start.ConnectedPoint.ParentLine;
                                Line l2 = l1.Start.ConnectedPoint.ParentLine;
                                PointF pa = l2.Start.Location;
                                double angle = Math.MeasureAngle(l2.End.Location, l2.Start.Location, l1.End.Location);
                                PointF newP = Math.PointAngleDistance(p1, -l1.AngleAsRadians + (float)Math.ConvertDegreesToRadians(180) + (float)angle, l2.Length);
                                this.Location = newP;
                                this.SketchPad.PlaceCursorOverPoint(newP);
                            }
                        }
                    }
                }
            }
            if (line != null)
            {
                // Because the flag was set at the top of this method, Escape with a current line
                // always ends click-click and releases the line.
                if (key == Keys.Escape && usingClickClick)
                {
                    //  Escape while line is not null and we're using click click
                    //  Ends click click
                    usingClickClick = false;

                    Up();
                    ResetLine(true);
                }
            }

            if (this.IsDown && line != null && key == Keys.Space)
            {
                spaceBarPressedDuringWallDrawing = true;
            }

            base.OnDialogKeyPressed(key);
        }

        protected override bool ClickClick
        {
            get { return true; }
        }

        /// <summary>
        /// A release goes through DoUp without forcing, so a plain click can keep the line alive.
        /// </summary>
        public override void Up()
        {
            DoUp(false);
        }

        /// <summary>
        /// With forceUp the base release always runs. Otherwise a release while down and not
        /// moving, which is a click with no drag, keeps the line and enters click-click mode, and
        /// any other release runs the base release.
        /// </summary>
        private void DoUp(bool forceUp)
        {



            if (forceUp)
            {


                base.Up();

            }


            else if (IsDown && !IsMoving)
            {
                Response("Click-Click Mode Active: Press ESCAPE to exit click-click mode.");
                usingClickClick = true;
            }
            else
            {


                base.Up();


            }

            // The space-bar flag is cleared on every call, including the one that keeps the line
            // alive.
            spaceBarPressedDuringWallDrawing = false;
        }

        /// <summary>
        /// Always performs the base release, unlike Up.
        /// </summary>
        public override void ForceUp()
        {
            DoUp(true);
        }

        /// <summary>
        /// While drawing, the wheel bends the current line. Each 30 delta units add one minor grid
        /// spacing in pixels, so a 120 delta with spacing 0.5 and 10 pixels per unit adds 20.
        /// </summary>
        protected override void OnMouseWheelScroll(int delta)
        {

            if (this.IsDown && line != null)
            {
                float newArcHeight = (float)(delta / 30F * this.SketchPad.Document.MinorGridSpacing * this.SketchPad.Document.UOM.PixelsPerUnit);
                newArcHeight += (float)line.ArcHeight;
                // The arc height is placed into the X of a point so the grid snap rounds it like a
                // coordinate.
                PointF tempPoint = new PointF(Convert.ToSingle(newArcHeight), 0);
                line.ArcHeight = this.SketchPad.Document.SnapPointToGrid(tempPoint).X;
            }
            else
            {
                base.OnMouseWheelScroll(delta);
            }
        }

        /// <summary>
        /// The line is already gone, so its area is not checked for zero-length lines. The label is
        /// removed and the tool is reset.
        /// </summary>
        private void line_Deleted(SketchObject obj)
        {
            ResetLine(false);
            if (lengthLabel != null)
            {
                lengthLabel.Delete();
                lengthLabel = null;
            }
            Reset();
        }

        /// <summary>
        /// Gives the direction of the neighbouring wall. It uses the line joined at the start as it
        /// is, or the line joined at the end turned by π (0 becomes π), and returns 0 when there is
        /// neither.
        /// </summary>
        protected override float DirectionOfLastLine()
        {
            if (line != null &&
                line.Start != null &&
                line.Start.ConnectedPoint != null &&
                line.Start.ConnectedPoint.ParentLine != null)
            {
                Line last = line.Start.ConnectedPoint.ParentLine;
                return last.AngleAsRadians;
            }
            else if (line != null &&
              line.End != null &&
              line.End.ConnectedPoint != null &&
              line.End.ConnectedPoint.ParentLine != null)
            {
                Line last = line.End.ConnectedPoint.ParentLine;
                return (float)(System.Math.PI + last.AngleAsRadians);
            }
            else
            {
                return 0; // This means that we don't have a directinoOfLastLine. Used to be set to -1;
            }
        }

        /// <summary>
        /// Removes both rulers when there is no line or removal is forced. Otherwise it creates any
        /// missing ruler for the current line when the rise-and-run option is on, and keeps the
        /// rulers that already exist.
        /// </summary>
        private void SetUpRiseAndRunLines(bool forceRemovalOfLines)
        {
            if (line == null || forceRemovalOfLines)
            {
                if (leftAndRightRuler != null)
                {
                    leftAndRightRuler.Delete();
                    leftAndRightRuler = null;
                }
                if (topAndBottomRuler != null)
                {
                    topAndBottomRuler.Delete();
                    topAndBottomRuler = null;
                }
            }
            else
            {
                if (leftAndRightRuler == null && ApplicationSettings.WallToolOptions.ShowRiseAndRun)
                {
                    leftAndRightRuler = new RiseAndRunLine(line);
                    leftAndRightRuler.Direction = RiseAndRunDirection.Right;
                    leftAndRightRuler.MeasuringLine = line;
                    leftAndRightRuler.smartFlipping = true;
                }

                if (topAndBottomRuler == null && ApplicationSettings.WallToolOptions.ShowRiseAndRun)
                {
                    topAndBottomRuler = new RiseAndRunLine(line);
                    topAndBottomRuler.Direction = RiseAndRunDirection.Top;
                    topAndBottomRuler.MeasuringLine = line;
                    topAndBottomRuler.smartFlipping = true;
                }
            }
        }

        /// <summary>
        /// Clearing `line` before the ruler update makes the update delete the rulers.
        /// </summary>
        private void ResetLine(bool checkForZeroLength)
        {
            if (line != null && checkForZeroLength)
            {
                line.ParentArea.CheckForZeroLengthLines();

            }
            line = null;

            this.SetUpRiseAndRunLines(false);
        }

        /// <summary>
        /// Leaves click-click mode, releases and drops the line, in the same way as Escape.
        /// </summary>
        internal void CancelClickClick()
        {
            usingClickClick = false;
            Up();
            ResetLine(true);
        }



        /// <summary>
        /// Typed shapes are anchored at the current line's start point. Rectangle input is tried
        /// first, then polygon input, then the base parser.
        /// </summary>
        protected override void ProcessCache()
        {
            if (line != null)
            {
                this.location = line.Start.Location;
            }
            if (CheckForRectangleInput())
                return;
            if (CheckForPolygonInput())
                return;



            base.ProcessCache();
        }

        private bool CheckForRectangleInput()
        {
            // Accepts input such as "12x10". The width digits may not be empty.
            string expr = @"^(?<first_digit>\d+\.?\d*)(?<x>[x]|[X])(?<second_digit>\d+\.?\d*)$";
            // Acts only while drawing. Numbers are parsed with the invariant culture, so "12.5x10"
            // gives a width of 12.5 and a height of 10 in document units.
            Regex r = new Regex(expr);
            bool handledInput = false;

            if (r.IsMatch(this.cache) && this.IsDown)
            {
                Match m = r.Match(this.cache);
                float width = Convert.ToSingle(m.Groups["first_digit"].Value, System.Globalization.CultureInfo.InvariantCulture);
                float height = Convert.ToSingle(m.Groups["second_digit"].Value, System.Globalization.CultureInfo.InvariantCulture);

                // The starting location is read after the release and before the line is dropped,
                // and the new shape is placed there.
                Up();
                PointF sP = this.StartingLocation;
                ResetLine(true);
                Area newArea = CreateRectangle(width, height, sP);
                newArea.DeselectAll();
                newArea.ShowProperties();
                this.cache = "";
                handledInput = true;
            }

            return handledInput;
        }

        private bool CheckForPolygonInput()
        {
            string expr = @"^(?<first_digit>\d+)(?<at>[@])(?<second_digit>\d+\.?\d*)$";
            Regex r = new Regex(expr);
            bool handledInput = false;

            if (r.IsMatch(this.cache) && this.IsDown)
            {
                Match m = r.Match(this.cache);
                // Side counts below 3 or above 32767 are not read as a polygon.
                short sides;
                if (!short.TryParse(m.Groups["first_digit"].Value, out sides) || sides < 3)
                    return handledInput;
                int numberOfSides = sides;
                float lengthOfOneSide = Convert.ToSingle(m.Groups["second_digit"].Value, System.Globalization.CultureInfo.InvariantCulture);

                Up();
                PointF sP = this.StartingLocation;
                ResetLine(true);
                Area newArea = CreateArea(numberOfSides, lengthOfOneSide, sP);
                newArea.DeselectAll();
                newArea.ShowProperties();
                this.cache = "";
                handledInput = true;
            }

            return handledInput;
        }

        /// <summary>
        /// Builds a regular polygon whose first side runs from the snapped corner one side length
        /// to the right. The other vertices are placed on a circle around the centre.
        /// </summary>
        private Area CreateArea(int numberOfSides, float lengthOfOneSide, PointF upperLeftCorner)
        {

            PointF point1 = SketchPad.Document.Snap(PointF.Empty, upperLeftCorner, null, null, false, true);
            PointF point2 = Math.AddPoints(point1, new PointF(lengthOfOneSide * SketchPad.UOM.PixelsPerUnit, 0));

            Area area = new Area(SketchPad.Document);
            area.Suspend();

            PointF directionPoint = SketchPad.Document.Snap(point1, this.Location, null, null, false, true);
            // Creates the line chain first, using temporary end points, and joins the last end to
            // the first start. The vertex positions are set afterwards.
            Line l = new Line(area, point1, this.Location);

            for (int i = 1; i < numberOfSides; i++)
            {
                Line l2 = new Line(area, area.Lines[i - 1].End, point1);
            }

            area.Lines[numberOfSides - 1].End.ConnectedPoint = area.Lines[0].Start;

            area.Resume();
            area.Invalidate();

            area.Lines[0].End.Location = point2;





            float a = Math.Distance(point1, point2);

            // Rpolygon is the circumradius and Rside the distance from the centre to a side. For a
            // square with side 10 they are 10 / (2 sin 45°) ≈ 7.07 and 10 / (2 tan 45°) = 5.
            float Rpolygon = a / 2 / (float)System.Math.Sin(System.Math.PI / numberOfSides);
            float Rside = a / 2 / (float)System.Math.Tan(System.Math.PI / numberOfSides);

            PointF polygonC = Math.Midpoint(point1, point2);




            // The centre lies Rside from the first side's midpoint. For a horizontal side, the
            // sign depends on which end lies further left, and for a sloped side the offset runs
            // along the perpendicular.
            if (System.Math.Abs(point1.Y - point2.Y) < 0.0001)
            {
                if (point1.X > point2.X)
                {
                    polygonC.Y = polygonC.Y - Rside;
                }
                else
                {
                    polygonC.Y = polygonC.Y + Rside;
                }
            }
            else
            {
                float m = Math.InverseSlope(point1, point2);
                double radians = Math.RadiansToPoint(point1, point2);
                if (radians > System.Math.PI / 4 && radians < 5 * System.Math.PI / 4)
                {
                    Rside = Rside * -1;
                }

                polygonC = Math.PointSlopeDistance(polygonC, m, Rside);
            }



            // Starting from the direction of the centre to point2, each next vertex lies another
            // 2π/n around the circle, for example a quarter turn for a square. The last line's end
            // is already joined to the first start.
            float deltaangle = 2 * (float)System.Math.PI / numberOfSides;

            float angle = Convert.ToSingle(Math.RadiansToPoint(polygonC, point2));

            for (int i = 1; i < numberOfSides - 1; i++)
            {
                angle = angle + deltaangle;
                area.Lines[i].End.Location = new PointF(polygonC.X + Convert.ToSingle(System.Math.Cos(angle) * Rpolygon), polygonC.Y + Convert.ToSingle(System.Math.Sin(angle) * Rpolygon));
            }


            area.Invalidate();
            return area;
        }

        /// <summary>
        /// Builds a four-sided area from the snapped corner: right by the width, down by the
        /// height, back left, and closed to the first point. For example "12x10" at 10 pixels per
        /// unit gives a 120 by 100 pixel rectangle.
        /// </summary>
        private Area CreateRectangle(float width, float height, PointF upperLeftCorner)
        {


            Area area = new Area(this.SketchPad.Document);
            area.Suspend();

            PointF topLeftPoint = this.SketchPad.Document.Snap(PointF.Empty, upperLeftCorner, null, null, false, true);
            PointF bottomRightPoint = new PointF(topLeftPoint.X + width * SketchPad.UOM.PixelsPerUnit, topLeftPoint.Y + height * SketchPad.UOM.PixelsPerUnit);

            Line line1 = new Line(area, topLeftPoint, new PointF(bottomRightPoint.X, topLeftPoint.Y));
            Line line2 = new Line(area, area.Lines[0].End, bottomRightPoint);
            Line line3 = new Line(area, area.Lines[1].End, new PointF(topLeftPoint.X, bottomRightPoint.Y));
            Line line4 = new Line(area, area.Lines[2].End, area.Lines[0].Start);

            area.Resume();
            area.Invalidate();

            return area;
        }

        /// <summary>
        /// Tries shape input, then side-and-turn input, and returns a readable preview of the text.
        /// When neither matches, the base parser's results replace these outputs.
        /// </summary>
        protected override string ParseCache(out bool wasParsed, out float priveNexUnits1, out float priveNexUnits2, out float degrees, out bool? turnRight)
        {
            wasParsed = false;
            priveNexUnits1 = 0;
            priveNexUnits2 = 0;
            degrees = 0;
            turnRight = null;

            String formattedString = String.Empty;

            if (!wasParsed)
                this.ParseShape(out wasParsed, out priveNexUnits1, out priveNexUnits2, out formattedString);

            if (!wasParsed)
                this.ParseAngle(out wasParsed, out priveNexUnits1, out priveNexUnits2, out formattedString, out degrees, out turnRight);

            if (wasParsed)
            {
                return formattedString;
            }
            else
            {
                return base.ParseCache(out wasParsed, out priveNexUnits1, out priveNexUnits2, out degrees, out turnRight);
            }
        }

        private void ParseAngle(out bool wasParsed, out float priveNexUnits1, out float priveNexUnits2, out string formattedString, out float degrees, out bool? turnRight)
        {
            wasParsed = false;
            priveNexUnits1 = 0;
            priveNexUnits2 = 0;
            formattedString = String.Empty;
            degrees = 0;
            turnRight = null;
            // Matches text like "12r" or "12L", meaning a wall of 12 units followed by a turn.
            // Both directions use 90 degrees, and turnRight records which way the turn goes.
            string expr = @"^(?<side_length>\d+\.?\d*)(?<right_or_left>[r|R|l|L])$";
            float? side_length = null;
            Regex r = new Regex(expr);

            if (r.IsMatch(this.cache))
            {
                try
                {
                    Match m = r.Match(this.cache);
                    side_length = Convert.ToSingle(m.Groups["side_length"].Value, System.Globalization.CultureInfo.InvariantCulture);
                    turnRight = m.Groups["right_or_left"].Value == "r" || m.Groups["right_or_left"].Value == "R";

                    if (turnRight == true)
                        degrees = 90;
                    else
                        degrees = 90;
                    wasParsed = true;
                }
                catch { }
            }
            // A preview string is built even when nothing matched, but ParseCache discards it in
            // that case.
            priveNexUnits1 =
                AdjustUnitsFormUOM(priveNexUnits1,
                    this.SketchPad.Document.UOM, this.SketchPad.UOMType, side_length);

            formattedString += this.SketchPad.Document.UOM.LengthMeasureLong(priveNexUnits1) + " ";//attaches units

            if (turnRight == true)
                formattedString += "right 90 degrees";
            else if (turnRight == false)
                formattedString += "left 90 degrees";
        }

        private void ParseShape(out bool wasParsed, out float priveNexUnits1,
            out float priveNexUnits2, out string formattedString)
        {
            wasParsed = false;
            priveNexUnits1 = 0;
            priveNexUnits2 = 0;
            formattedString = String.Empty;

            // A side count that does not fit in a 16-bit integer throws inside the try, which
            // leaves wasParsed false.
            string expr = @"^(?<number_of_sides>\d+)(?<at>[@])(?<side_length>\d+\.?\d*)$";
            float? number_of_sides = null;
            float? side_length = null;
            Regex r = new Regex(expr);

            if (r.IsMatch(this.cache))
            {
                try
                {
                    Match m = r.Match(this.cache);
                    number_of_sides = Convert.ToInt16(m.Groups["number_of_sides"].Value);
                    side_length = Convert.ToSingle(m.Groups["side_length"].Value, System.Globalization.CultureInfo.InvariantCulture);
                    wasParsed = true;
                }
                catch { }
            }

            priveNexUnits1 =
                AdjustUnitsFormUOM(priveNexUnits1,
                    this.SketchPad.Document.UOM, this.SketchPad.UOMType, side_length);

            formattedString += number_of_sides.ToString() + " sides @ " +
                this.SketchPad.Document.UOM.LengthMeasureLong(priveNexUnits1) + " each";
        }

        /// <summary>
        /// Converts a typed length to pixels for meters, feet and feet-and-inches. For example 4
        /// units at 10 pixels per unit adds 40, and other unit types or a missing length leave the
        /// value unchanged.
        /// </summary>
        private static float AdjustUnitsFormUOM(float priveNexUnits1, UOMs.UOM uom,
            UOMs.UOMType uomType, float? side_length)
        {
            if (uomType == UOMs.UOMType.Meters)
            {
                if (side_length.HasValue)
                {
                    priveNexUnits1 += side_length.Value * uom.PixelsPerUnit;
                }
            }
            else if (uomType == UOMs.UOMType.Feet || uomType == UOMs.UOMType.FeetAndInches)
            {
                if (side_length.HasValue)
                {
                    priveNexUnits1 += side_length.Value * uom.PixelsPerUnit;
                }
            }

            return priveNexUnits1;
        }
    }
}
