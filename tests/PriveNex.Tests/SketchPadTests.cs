using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PriveNex.Tools;
using Xunit;

namespace PriveNex.Tests
{
    /// <summary>
    /// A SketchPad handed mouse and key events as WinForms hands them to it, in pad pixels (at
    /// the start, pixel = sketch point; 7 pixels are a foot).
    /// </summary>
    internal class TestPad : SketchPad
    {
        private int x, y;

        public void Move(int x, int y)
        {
            this.x = x;
            this.y = y;
            OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
        }

        public void Press() { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }

        public void Release() { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }

        public void Click(int x, int y) { Move(x, y); Press(); Release(); }

        public void Drag(int x1, int y1, int x2, int y2)
        {
            Move(x1, y1);
            Press();
            Move((x1 + x2) / 2, (y1 + y2) / 2);
            Move(x2, y2);
            Release();
        }

        public void Wheel(int delta) { OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, x, y, delta)); }

        /// <summary>
        /// Each character as a key going down (a dialog key), then its key press unless that was
        /// suppressed.
        /// </summary>
        public void Type(string text)
        {
            foreach (char c in text)
            {
                Keys key = char.IsDigit(c) ? Keys.D0 + (c - '0') : char.IsLetter(c) ? (Keys)char.ToUpper(c) | (char.IsUpper(c) ? Keys.Shift : 0)
                    : c == '\b' ? Keys.Back : c == '\t' ? Keys.Tab : c == '\r' ? Keys.Enter : c == '\x1b' ? Keys.Escape : c == '@' ? Keys.D2 | Keys.Shift : Keys.Space;
                KeyEventArgs down = new KeyEventArgs(key);
                OnKeyDown(down);
                if (!down.SuppressKeyPress)
                    OnKeyPress(new KeyPressEventArgs(c));
                OnKeyUp(new KeyEventArgs(key & Keys.KeyCode));
            }
        }

        public void Key(Keys key) { OnKeyDown(new KeyEventArgs(key)); }

        public void Drop(object data, int x, int y)
        {
            System.Drawing.Point screen = PointToScreen(new System.Drawing.Point(x, y));
            OnDragDrop(new DragEventArgs(new DataObject(data), 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.Copy));
        }
    }

    /// <summary>
    /// Answers the property dialogs the tools open with OK, as a user would, and notes their titles.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        public readonly List<string> Seen = new List<string>();

        public Dialogs()
        {
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.OfType<PropertiesForm>().Where(f => f.Modal).ToArray())
                {
                    Seen.Add(form.Text);
                    form.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
        }

        public void Dispose() { timer.Dispose(); }
    }

    [Collection("Settings")]
    public class SketchPadTests
    {
        private static PointF P(float x, float y) { return new PointF(x, y); }

        private static void Near(float expected, float actual)
        {
            Assert.True(System.Math.Abs(expected - actual) < 0.05, "expected " + expected + " but was " + actual);
        }

        [Fact]
        public void WallToolClosesRoomsSplitsThemAndDrawsInteriorWalls()
        {
            TestPad pad = new TestPad();
            pad.SketchTool = SketchTools.ExteriorWall;

            // Click-click: each click ends a wall and starts the next; the last lands on the first corner.
            pad.Click(70, 70);
            pad.Move(140, 70);
            pad.Click(210, 70);
            pad.Move(210, 140);
            pad.Click(210, 210);
            pad.Move(140, 210);
            pad.Click(70, 210);
            pad.Move(70, 140);
            pad.Click(70, 70);
            Area room = Assert.Single(pad.Document.Areas);
            Assert.True(room.Continuous);
            Assert.Equal(4, room.Lines.Count);
            Assert.Equal("400 ", room.AreaSizeText);
            Assert.False(pad.CurrentTool.IsDown);

            // Click-drag across the room splits it in two.
            pad.Drag(140, 70, 140, 210);
            Assert.Equal(new[] { "200 ", "200 " }, pad.Document.Areas.Select(a => a.AreaSizeText).ToArray());
            Assert.All(pad.Document.Areas, a => Assert.True(a.Continuous));

            pad.SketchTool = SketchTools.InteriorWall;
            pad.Drag(70, 280, 210, 280);
            FreeformLine wall = Assert.Single(pad.Document.Controls.OfType<FreeformLine>());
            Assert.Equal(P(70, 280), wall.Start.Location);
            Assert.Equal(P(210, 280), wall.End.Location);
            Assert.Equal(2, pad.Document.Areas.Count);
        }

        [Fact]
        public void RectangleCircleAndShapeToolsDragOutAreas()
        {
            TestPad pad = new TestPad();
            using (Dialogs dialogs = new Dialogs())
            {
                pad.SketchTool = SketchTools.Rectangle;
                pad.Drag(70, 70, 140, 112);
                pad.SketchTool = SketchTools.Circle;
                pad.Drag(280, 280, 315, 280);
                pad.SketchTool = SketchTools.AreaTool;
                pad.Click(70, 280);
                pad.Type("2");
                pad.Drag(70, 280, 140, 280);

                Area[] areas = pad.Document.Areas.ToArray();
                Assert.Equal(3, areas.Length);
                Assert.Equal("60 ", areas[0].AreaSizeText);
                Near(105, areas[0].NameLabel.Location.X);
                Assert.InRange(areas[0].NameLabel.Location.Y, 70, 112);
                Assert.Equal("79 ", areas[1].AreaSizeText);
                Assert.Equal(12, areas[2].Lines.Count);
                Assert.All(areas[2].Lines, l => Near(70, l.Length));
                Assert.True(areas[2].Continuous);
                Assert.Equal(new[] { "Area Properties", "Area Properties", "Area Properties" }, dialogs.Seen);
            }
        }

        [Fact]
        public void WallsAreTypedAsLengthsTurnsRectanglesAndShapes()
        {
            TestPad pad = new TestPad();
            using (Dialogs dialogs = new Dialogs())
            {
                pad.SketchTool = SketchTools.ExteriorWall;
                pad.Move(70, 70);
                pad.Type("\r10\r12r\r5\t6\r");
                Line[] walls = pad.Document.Areas[0].GetLinesInOrder();
                Assert.Equal(P(140, 70), walls[0].End.Location);
                Assert.Equal(P(140, 154), walls[1].End.Location);
                Near(5.5f * 7, walls[2].Length);

                pad.SketchTool = SketchTools.ExteriorWall;
                pad.Move(280, 70);
                pad.Type("\r12x10\r");
                pad.SketchTool = SketchTools.ExteriorWall;
                pad.Move(280, 280);
                pad.Type("\r6@10\r");

                Assert.Equal(3, pad.Document.Areas.Count);
                Assert.Equal("120 ", pad.Document.Areas[1].AreaSizeText);
                Area hexagon = pad.Document.Areas[2];
                Assert.Equal(6, hexagon.Lines.Count);
                Assert.All(hexagon.Lines, l => Near(70, l.Length));
                Assert.Equal(2, dialogs.Seen.Count);

                pad.SketchTool = SketchTools.ExteriorWall;
                pad.Type("\t");
                Assert.Equal(walls[0].Start.Location, pad.CurrentTool.Location);
                pad.Type("\t");
                Assert.Equal(walls[0].End.Location, pad.CurrentTool.Location);
            }
        }

        [Fact]
        public void PointerSelectsBoxSelectsMovesTurnsAndDeletes()
        {
            TestPad pad = new TestPad();
            Area room = SketchTests.Room(pad.Document, 70, 70, 140, 70);
            pad.Document.DeselectAll();

            pad.Drag(100, 120, 135, 120);
            Assert.Same(room, Assert.Single(pad.Document.Selection.Items));
            Assert.Equal(P(105, 70), room.Lines[0].Start.Location);

            // The Rotator above the area, dragged a quarter turn round the middle (175, 105).
            Rotator rotator = Assert.Single(pad.Document.Controls.OfType<Rotator>());
            pad.Drag((int)rotator.Location.X, (int)rotator.Location.Y, 260, 105);
            Assert.Equal(90, room.Rotation);
            Near(210, room.Lines[0].Start.Location.X);
            Near(35, room.Lines[0].Start.Location.Y);

            pad.Click(400, 400);
            Assert.Empty(pad.Document.Selection.Items);
            pad.Drag(100, 0, 300, 200);
            Assert.Same(room, Assert.Single(pad.Document.Selection.Items));
            Assert.Single(pad.Document.Controls.OfType<Rotator>());

            pad.Key(Keys.Delete);
            Assert.Empty(pad.Document.Areas);
        }

        [Fact]
        public void NotesAreTypedAndStockLabelsDropped()
        {
            TestPad pad = new TestPad();
            pad.SketchTool = SketchTools.Note;
            pad.Click(70, 70);
            pad.Type("Kitchen\b");
            pad.Click(280, 280);

            Note note = Assert.Single(pad.Document.Controls.OfType<Note>());
            Assert.Equal("Kitche", note.Text);
            Assert.Equal(P(70, 70), note.Location);
            Assert.Equal(SketchTools.Pointer, pad.SketchTool);

            pad.Drop(new Label { Text = "Bath" }, 140, 210);
            Note bath = pad.Document.Controls.OfType<Note>().Last();
            Assert.Equal("Bath", bath.Text);
            Assert.Equal(P(140, 210), bath.Location);
        }

        [Fact]
        public void RulerToolMeasuresAndWallsShowTheirRiseRunAndRulers()
        {
            TestPad pad = new TestPad();
            pad.TopRuler = new Ruler();
            pad.LeftRuler = new Ruler();
            pad.SketchTool = SketchTools.Ruler;
            pad.Move(70, 210);
            pad.Press();
            pad.Move(140, 210);
            pad.Move(210, 210);
            Thread.Sleep(600);
            pad.Release();
            RiseAndRunRuler ruler = Assert.Single(pad.Document.Controls.OfType<RiseAndRunRuler>());
            Assert.Equal(P(210, 210), ruler.End.Location);
            Assert.Equal(140, ruler.Length);

            pad.SketchTool = SketchTools.ExteriorWall;
            pad.Move(70, 70);
            pad.Press();
            pad.Move(105, 105);
            pad.Move(140, 140);
            Line wall = ((WallTool)pad.CurrentTool).CurrentLine;
            RiseAndRunLine[] guides = wall.Controls.OfType<RiseAndRunLine>().ToArray();
            Assert.Equal(2, guides.Length);
            Assert.All(guides, g => { Assert.Equal(70, g.Rise); Assert.Equal(70, g.Run); });
            Assert.True(pad.TopRuler.VisibleMeasurement);
            Assert.Equal(70, pad.TopRuler.Start);
            Assert.Equal(140, pad.LeftRuler.End);
            pad.Release();
            Assert.Empty(wall.Controls.OfType<RiseAndRunLine>());
            Assert.False(pad.TopRuler.VisibleMeasurement);
        }

        [Fact]
        public void ZoomPanAndCentre()
        {
            using (Form form = new Form())
            {
                TestPad pad = new TestPad();
                pad.Dock = DockStyle.Fill;
                form.ClientSize = new Size(400, 300);
                form.Controls.Add(pad);
                form.Show();
                SketchTests.Room(pad.Document, 0, 0, 700, 700);

                pad.SketchTool = SketchTools.Zoom;
                pad.Drag(100, 100, 200, 175);
                Near(pad.ClientSize.Height / 75f, pad.Magnification);
                Near(150, pad.VisibleCenterCoordinate.X);
                Near(137.5f, pad.VisibleCenterCoordinate.Y);

                pad.SketchTool = SketchTools.Pan;
                PointF centre = pad.VisibleCenterCoordinate;
                Cursor.Position = pad.PointToScreen(new System.Drawing.Point(100, 100));
                pad.Move(100, 100);
                pad.Press();
                pad.Move(101, 101);
                Cursor.Position = pad.PointToScreen(new System.Drawing.Point(140, 120));
                pad.Move(140, 120);
                pad.Release();
                Near(centre.X - 40 / pad.Magnification, pad.VisibleCenterCoordinate.X);
                Near(centre.Y - 20 / pad.Magnification, pad.VisibleCenterCoordinate.Y);

                // The wheel zooms in a step about the pointer, which ends in the middle of the pad.
                float magnification = pad.Magnification;
                pad.Move(300, 50);
                PointF under = pad.CurrentTool.Location;
                pad.Wheel(120);
                Assert.InRange(pad.Magnification / magnification, 1.05f, 1.1001f);
                Assert.True(Math.Distance(under, pad.VisibleCenterCoordinate) < 1 / pad.Magnification);
                System.Drawing.Point middle = pad.PointToScreen(new System.Drawing.Point(pad.ClientSize.Width / 2, pad.ClientSize.Height / 2));
                Assert.True(System.Math.Abs(middle.X - Cursor.Position.X) <= 1 && System.Math.Abs(middle.Y - Cursor.Position.Y) <= 1, "pointer at " + Cursor.Position);
            }
        }

        [Fact]
        public void UndoAndRedoGoBackAndForthOverEachChange()
        {
            TestPad pad = new TestPad();
            using (new Dialogs())
            {
                pad.SketchTool = SketchTools.Rectangle;
                pad.Drag(70, 70, 210, 210);
                pad.SketchTool = SketchTools.Pointer;
                pad.Drag(100, 180, 135, 180);
                pad.Key(Keys.Delete);
                pad.SketchTool = SketchTools.Note;
                pad.Click(70, 280);
                pad.Type("Hall");
                pad.SketchTool = SketchTools.ExteriorWall;
                pad.Drag(280, 70, 350, 70);
                pad.Drag(350, 70, 350, 140);
                pad.Key(Keys.Delete);
            }
            Assert.Equal(new[] { "Created Wall", "Note Tool", "Delete", "Used Pointer Tool", "Area Properties", "Draw Rectangle" }, pad.UndoDescriptions.Select(u => u.Description).ToArray());
            Assert.Equal(1, pad.Document.Areas[0].Lines.Count);

            pad.Undo(false);
            Assert.Empty(pad.Document.Areas);
            Assert.Equal("Hall", pad.Document.Controls.OfType<Note>().Single().Text);
            pad.Undo(false);
            pad.Undo(false);
            Assert.Equal(P(105, 70), pad.Document.Areas.Single().Lines[0].Start.Location);
            pad.Undo(false);
            Assert.Equal(P(70, 70), pad.Document.Areas.Single().Lines[0].Start.Location);
            pad.Undo(false);
            pad.Undo(false);
            Assert.Empty(pad.Document.Controls);

            pad.Redo(false);
            pad.Redo(false);
            pad.Redo(false);
            Assert.Equal(P(105, 70), pad.Document.Areas.Single().Lines[0].Start.Location);
            Assert.Equal(new[] { "Delete", "Note Tool", "Created Wall", "Created Wall" }, pad.RedoDescriptions.Select(u => u.Description).ToArray());
            Assert.True(pad.Dirty);
        }
    }
}
