using System;
using System.Drawing;
using System.IO;
using PriveNex.UOMs;
using Xunit;

namespace PriveNex.Tests
{
    [Collection("Settings")]
    public class SketchTests
    {
        /// <summary>
        /// A room drawn as four walls, clockwise from (x, y), each wall starting on the last one's
        /// end and the fourth closing onto the first.
        /// </summary>
        internal static Area Room(Sketch sketch, float x, float y, float width, float height)
        {
            Area area = new Area(sketch);
            Line first = new Line(area, new PointF(x, y), new PointF(x + width, y));
            Line second = new Line(area, first.End, new PointF(x + width, y + height));
            Line third = new Line(area, second.End, new PointF(x, y + height));
            new Line(area, third.End, first.Start);
            return area;
        }

        private static void AssertNear(float expected, float actual, float tolerance)
        {
            Assert.True(System.Math.Abs(expected - actual) <= tolerance, "expected " + expected + " but was " + actual);
        }

        [Theory]
        [InlineData("Standard", 10f, 12f, "120 ", "44")]
        [InlineData("Metric", 4f, 5f, "20 m", "18m")]
        [InlineData("StandardAndInches", 10.5f, 12f, "126 ", "45'")]
        public void FourWallsCloseIntoAnAreaWithItsSizeAndPerimeter(string unit, float width, float height, string size, string perimeter)
        {
            Sketch sketch = new Sketch();
            sketch.UOM = (UOM)Activator.CreateInstance(typeof(UOM).Assembly.GetType("PriveNex.UOMs." + unit));
            float ppu = sketch.UOM.PixelsPerUnit;
            Area room = Room(sketch, 0, 0, width * ppu, height * ppu);

            Assert.True(room.Continuous);
            Assert.Same(room, sketch.Areas[0]);
            Assert.Equal(size, room.AreaSizeText);
            Assert.Equal(size, room.DimensionLabel.Text);
            Assert.Equal("Area 1", room.NameLabel.Text);
            Assert.Equal(perimeter, room.PerimeterUOM.LengthMeasure(room.Perimeter));
            Assert.Equal(sketch.UOM.LengthMeasure(width * ppu), room.Lines[0].dimensionLabel.Text);
        }

        [Theory]
        [InlineData("Acres", "Standard")]
        [InlineData("Hectares", "Metric")]
        public void AreaSizeShowsInAcresAndHectares(string areaUnit, string lengthUnit)
        {
            Sketch sketch = new Sketch();
            sketch.UOM = (UOM)Activator.CreateInstance(typeof(UOM).Assembly.GetType("PriveNex.UOMs." + lengthUnit));
            UOM unit = (UOM)Activator.CreateInstance(typeof(UOM).Assembly.GetType("PriveNex.UOMs." + areaUnit));
            Area field = Room(sketch, 0, 0, 2 * unit.PixelsPerUnit, unit.PixelsPerUnit / 2);

            field.SizeUOM = unit;

            Assert.Equal("1 " + areaUnit, field.DimensionLabel.Text);
        }

        [Fact]
        public void ArcHeightAddsOrTakesTheSegment()
        {
            Sketch sketch = new Sketch();
            Area room = Room(sketch, 0, 0, 70, 70);
            float half = (float)(System.Math.PI * 35 * 35 / 2);

            room.Lines[0].ArcHeight = 35;
            AssertNear(4900 + half, room.Size, 1);
            AssertNear(210 + (float)System.Math.PI * 35, room.Perimeter, 1);

            room.Lines[0].ArcHeight = -35;
            AssertNear(4900 - half, room.Size, 1);

            room.FlipVertically(null);
            AssertNear(4900 - half, room.Size, 1);
        }

        [Fact]
        public void PointDroppedNearAnotherSnapsAndJoins()
        {
            Sketch sketch = new Sketch();
            Area area = new Area(sketch);
            Line first = new Line(area, new PointF(0, 0), new PointF(70, 0));
            Line second = new Line(area, first.End, new PointF(70, 70));
            Line third = new Line(area, second.End, new PointF(0, 70));
            Line last = new Line(area, third.End, third.End.Location);

            // As the wall tool drags the new wall's end: it is selected and moved to (3, 2).
            Assert.Same(last.End, sketch.Selection.Items[0]);
            sketch.Selection.StartMove(third.End.Location, true);
            sketch.Selection.MoveBy(new PointF(3, -68), true, new PointF(3, 2));
            sketch.Selection.EndMove(new PointF(3, 2));

            Assert.Equal(first.Start.Location, last.End.Location);
            Assert.Same(first.Start, last.End.ConnectedPoint);
            Assert.True(area.Continuous);
            Assert.Equal(4900, area.Size);
        }

        [Fact]
        public void MovingTurningAndFlippingASelectionMovesWallsAndLabels()
        {
            Sketch sketch = new Sketch();
            SketchPad pad = new SketchPad();
            pad.Document = sketch;
            Area room = Room(sketch, 0, 0, 70, 70);
            Line wall = room.Lines[0];
            PointF name = room.NameLabel.Location;
            Label note = new Label(sketch) { Text = "Pantry", Location = new PointF(20, 30) };
            room.Select();
            note.Select();

            sketch.Selection.MoveEntireSelection(new PointF(10, 0));
            Assert.Equal(new PointF(10, 0), wall.Start.Location);
            Assert.Equal(new PointF(name.X + 10, name.Y), room.NameLabel.Location);

            sketch.Selection.RotateBy(90);
            AssertNear(80, wall.Start.Location.X, 0.01f);
            AssertNear(0, wall.Start.Location.Y, 0.01f);
            AssertNear(45 + (35 - name.Y), room.NameLabel.Location.X, 0.01f);
            AssertNear(50, note.Location.X, 0.01f);
            AssertNear(20, note.Location.Y, 0.01f);

            sketch.Selection.FlipHorizontally();
            AssertNear(70, wall.Start.Location.Y, 0.01f);
            PointF middle = new PointF((wall.Start.X + wall.End.X) / 2, (wall.Start.Y + wall.End.Y) / 2);
            Assert.True(Math.Distance(middle, wall.dimensionLabel.Location) < 15);
            Assert.Equal(4900, room.Size);
        }

        [Fact]
        public void SketchReadsBackFromNativeFileAndBase64()
        {
            Sketch sketch = new Sketch();
            Area room = Room(sketch, 0, 0, 70, 84);
            room.Lines[1].ArcHeight = 14;
            room.Name = "Kitchen";
            room.NameLabel.Location = new PointF(10, 20);
            new Note(sketch, new PointF(5, 5), "Window");
            string file = Path.GetTempFileName();

            sketch.Save(file);
            File.WriteAllText(file + ".b64", sketch.ToBase64String());
            foreach (Sketch copy in new[] { Sketch.OpenFromFile(file), Sketch.OpenFromFile(file + ".b64"), Sketch.FromBase64String(sketch.ToBase64String()) })
            {
                Area area = copy.Areas[0];
                Assert.True(area.Continuous);
                Assert.Equal(room.Size, area.Size);
                Assert.Equal("Kitchen", area.NameLabel.Text);
                Assert.Equal(new PointF(10, 20), area.NameLabel.Location);
                Assert.Equal(room.Lines[2].End.Location, area.Lines[2].End.Location);
                Assert.Equal(14, area.Lines[1].ArcHeight);
                Assert.Contains(copy.Controls, o => o is Note && ((Note)o).Text == "Window");
            }
        }

        [Fact]
        public void WallDrawnOnFromTheChainsStartTurnsTheChainSoEndsMeetStarts()
        {
            Sketch sketch = new Sketch();
            Area area = new Area(sketch);
            Line first = new Line(area, new PointF(0, 0), new PointF(70, 0));
            new Line(area, first.End, new PointF(70, 70));
            new Line(area, first.Start, new PointF(0, 70));

            area.CompleteArea();

            Assert.True(area.Continuous);
            Assert.Equal(4, area.GetLinesInOrder().Length);
            foreach (Line line in area.Lines)
                Assert.True(line.End.ConnectedPoint.IsStartOfLine);
            Assert.Equal(4900, area.Size);
        }

        [Fact]
        public void CopiedWallListKeepsTheJoins()
        {
            Sketch sketch = new Sketch();
            Area room = Room(sketch, 0, 0, 10, 12);
            Area copy = new Area(sketch);
            LineList lines = new LineList(copy, room.Lines);
            Assert.Equal(4, lines.Count);
            Assert.Same(lines[1].Start, lines[0].End.ConnectedPoint);
            Assert.Same(lines[3].End, lines[0].Start.ConnectedPoint);
            Assert.True(copy.Continuous);
        }

        [Fact]
        public void JoiningTwoAreasMergesThem()
        {
            Sketch sketch = new Sketch();
            Area top = new Area(sketch);
            Line a1 = new Line(top, new PointF(0, 0), new PointF(70, 0));
            Line a2 = new Line(top, a1.End, new PointF(70, 70));
            Area bottom = new Area(sketch);
            Line b1 = new Line(bottom, new PointF(70, 70), new PointF(0, 70));
            Line b2 = new Line(bottom, b1.End, new PointF(0, 0));

            a2.End.ConnectedPoint = b1.Start;
            b2.End.ConnectedPoint = a1.Start;

            Assert.Same(top, Assert.Single(sketch.Areas));
            Assert.True(top.Continuous);
            Assert.Equal(4900, top.Size);
        }

        [Fact]
        public void WallsOfNoLengthAreRemoved()
        {
            Sketch sketch = new Sketch();
            Area click = new Area(sketch);
            new Line(click, new PointF(5, 5));
            Area area = new Area(sketch);
            Line first = new Line(area, new PointF(0, 0), new PointF(70, 0));
            Line empty = new Line(area, first.End, first.End.Location);
            Line last = new Line(area, empty.End, new PointF(70, 70));

            click.CheckForZeroLengthLines();
            area.CheckForZeroLengthLines();

            Assert.Same(area, Assert.Single(sketch.Areas));
            Assert.Equal(2, area.Lines.Count);
            Assert.Same(last.Start, first.End.ConnectedPoint);
        }

        [Fact]
        public void ReadingIsRefusedAfterTheTrialOrWithoutRegistration()
        {
            Sketch sketch = new Sketch();
            Room(sketch, 0, 0, 70, 70);
            string data = sketch.ToBase64String();
            string file = Path.GetTempFileName();
            sketch.Save(file);
            Assert.True(ApplicationSettings.IsInFreeTrial);
            string installed = ApplicationSettings.DateInstalled, name = ApplicationSettings.DesktopUserName, serial = ApplicationSettings.DesktopSerialNumber;
            try
            {
                ApplicationSettings.DateInstalled = DateTime.Now.AddDays(-16).ToLongDateString();
                Assert.Throws<PriveNexNotRegisteredException>(() => Sketch.FromBase64String(data));
                Assert.Throws<PriveNexNotRegisteredException>(() => Sketch.OpenFromFile(file));

                ApplicationSettings.DateInstalled = installed;
                ApplicationSettings.DesktopUserName = "";
                ApplicationSettings.DesktopSerialNumber = "";
                Assert.Throws<PriveNexNotRegisteredException>(() => Sketch.FromBase64String(data));
            }
            finally
            {
                ApplicationSettings.DateInstalled = installed;
                ApplicationSettings.DesktopUserName = name;
                ApplicationSettings.DesktopSerialNumber = serial;
            }
            Assert.NotNull(Sketch.FromBase64String(data));
        }
    }
}
