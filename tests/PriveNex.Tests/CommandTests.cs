/*
 * Exercises the sketch pad's file, clipboard, print, breakdown, symbol, view and insert commands,
 * with Answers acting as the user at each dialog those commands open. An Answers object is built
 * with its replies queued in the order the dialogs will appear. It starts a 50 ms timer that finds
 * the topmost visible modal form, takes that form's reply the first time it sees it, and acts at
 * fixed tick offsets. Disposing it stops the timer, so every command that opens a dialog runs
 * inside its using block. Each CommandTests instance owns a random temporary folder, created in
 * the constructor and deleted with its contents in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EmbeddedPriveNex;
using PriveNex.Controls;
using PriveNex.Symbols;
using Xunit;

namespace PriveNex.Tests
{
    /// <summary>
    /// Answers the dialogs the program's commands open, as a user would: a file dialog gets the
    /// next file name, the Save As dialog the next choice of kind, and any other dialog closes
    /// after its title is noted (with the picture or preview page a dialog shows), or is accepted
    /// with its OK button while a choice is queued for it.
    /// </summary>
    internal sealed class Answers : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer: Answer runs on the UI thread only while messages are pumped, for
        /// example inside a modal dialog's own loop.
        /// </summary>
        private readonly Timer timer = new Timer();
        /// <summary>
        /// Replies are consumed in order: files by file dialogs, kinds by SaveAsForm and oks by any
        /// other dialog. Dequeue throws if a file dialog or Save As form appears while its queue is
        /// empty.
        /// </summary>
        private readonly Queue<string> files = new Queue<string>();
        private readonly Queue<string> kinds = new Queue<string>();
        private readonly Queue<string> oks = new Queue<string>();
        /// <summary>
        /// Holds, for each dialog, the tick when it was first seen and the reply taken for it, so a
        /// queue is read once per form rather than once per tick.
        /// </summary>
        private readonly Dictionary<Form, object[]> answers = new Dictionary<Form, object[]>();
        /// <summary>
        /// Ticks since construction; each form's step is measured from the value stored for it.
        /// </summary>
        private int ticks;
        public readonly List<string> Seen = new List<string>();
        /// <summary>
        /// The last image copied from a dialog's PictureBox or first preview page; it stays null if
        /// no dialog showed one.
        /// </summary>
        public Image Picture;

        public Answers()
        {
            timer.Interval = 50;
            timer.Tick += delegate { Answer(); };
            timer.Start();
        }

        /// <summary>
        /// Each builder returns this, so replies chain in the order the dialogs open.
        /// </summary>
        public Answers File(string name) { files.Enqueue(name); return this; }

        /// <summary>
        /// The next Save As dialog saves as the kind of file its radio button names, to file.
        /// </summary>
        public Answers SaveAs(string kind, string file) { kinds.Enqueue(kind); return File(file); }

        /// <summary>
        /// The next other dialog is accepted, with the radio button named choice (if any) checked.
        /// </summary>
        public Answers Ok(string choice) { oks.Enqueue(choice); return this; }

        /// <summary>
        /// Reads an instance field by name, public or not, searching the runtime type and then each
        /// base type in turn. The first match wins; null means no class in the chain declares the
        /// field, or its value is null.
        /// </summary>
        internal static object Field(object obj, string name)
        {
            for (Type type = obj.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null) return field.GetValue(obj);
            }
            return null;
        }

        /// <summary>
        /// The same depth-first listing of descendants as AppTests.All.
        /// </summary>
        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// The dialog on top is answered a little after it shows, and again while it stays open.
        /// A file dialog gets its file name first and is closed a little later: Mono's file
        /// dialog lists the folder again on a new name, and hangs when closed meanwhile.
        /// </summary>
        private void Answer()
        {
            // The counter advances before the early return, so ticks also pass while no dialog is
            // open.
            ticks++;
            // LastOrDefault takes the most recently opened visible modal form, which is the one on
            // top when dialogs nest.
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            if (form == null)
                return;
            // Only a file dialog's form yields a FileDialog from its owner field; for any other
            // form the cast gives null.
            FileDialog fileDialog = Field(form, "owner") as FileDialog;
            object[] answer;
            if (!answers.TryGetValue(form, out answer))
            {
                // The kind of form picks the queue: file dialog, then SaveAsForm, otherwise the ok
                // queue. An empty ok queue gives null, which means the dialog is simply closed.
                answer = new object[] { ticks, fileDialog != null ? files.Dequeue() : form is SaveAsForm ? kinds.Dequeue() : oks.Count > 0 ? oks.Dequeue() : null };
                answers[form] = answer;
            }
            // Offset from first sight, repeating every 20 ticks. For a form first seen at tick 7,
            // step 5 falls at ticks 12, 32, … and step 15 at ticks 22, 42, … as long as it stays
            // open.
            int step = (ticks - (int)answer[0]) % 20;
            if (fileDialog != null && step == 5)
            {
                ((ComboBox)Field(fileDialog, "fileNameComboBox")).Text = (string)answer[1];
            }
            else if (fileDialog != null && step == 15)
            {
                ((Button)Field(fileDialog, "openSaveButton")).PerformClick();
            }
            else if (form is SaveAsForm && step == 5)
            {
                // The radio button whose text starts with the queued kind, such as PDF, is
                // checked; Single throws if none or several match.
                All(form).OfType<RadioButton>().Single(r => r.Text.StartsWith((string)answer[1])).Checked = true;
                // The click is posted rather than made inside the tick, so the save it starts runs
                // after this handler returns.
                form.BeginInvoke((Action)All(form).OfType<Button>().Single(b => b.Text == "Save As...").PerformClick);
            }
            else if (fileDialog == null && !(form is SaveAsForm) && step == 5)
            {
                // Only dialogs handled by this branch are noted in Seen, once for every 20-tick
                // round they stay open.
                Seen.Add(form.Text);
                PictureBox picture = All(form).OfType<PictureBox>().FirstOrDefault();
                // The image is cloned so the picture outlives the dialog that owns it.
                if (picture != null) Picture = (Image)picture.Image.Clone();
                // Mono's preview keeps its pages in page_infos.
                PrintPreviewControl preview = All(form).OfType<PrintPreviewControl>().FirstOrDefault();
                // Takes the first previewed page; it replaces any picture taken just above from
                // the same dialog.
                if (preview != null) Picture = (Image)((PreviewPageInfo[])Field(preview, "page_infos"))[0].Image.Clone();
                // Ampersands are stripped because they mark mnemonics in the text; an empty or
                // null choice matches no button.
                foreach (RadioButton choice in All(form).OfType<RadioButton>().Where(r => r.Text.Replace("&", "") == (string)answer[1]))
                    choice.Checked = true;
                // With no reply queued the form is closed; otherwise its accept button is clicked,
                // so Ok("") accepts a dialog without changing any choice.
                form.BeginInvoke(answer[1] == null ? (Action)form.Close : form.AcceptButton.PerformClick);
            }
        }

        public void Dispose() { timer.Dispose(); }
    }

    [Collection("Settings")]
    public class CommandTests : IDisposable
    {
        /// <summary>
        /// A random name for each test instance keeps the files of separate tests apart.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "PriveNex.Commands." + Path.GetRandomFileName());

        public CommandTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The recursive delete removes everything the test wrote, including the pictures
            // subfolder.
            Directory.Delete(folder, true);
        }

        private string FileIn(string name) { return Path.Combine(folder, name); }

        /// <summary>
        /// An L-shaped room, clockwise: 20 by 15 feet less a 10 by 5 foot corner.
        /// </summary>
        private static Area LRoom(Sketch sketch)
        {
            // Corners are in sketch units at 7 to a foot, by the summary: 140 by 105 is 20 by 15
            // feet, and the 70 by 35 notch is 10 by 5.
            PointF[] corners = { new PointF(0, 0), new PointF(140, 0), new PointF(140, 70), new PointF(70, 70), new PointF(70, 105), new PointF(0, 105) };
            Area area = new Area(sketch);
            Line first = new Line(area, corners[0], corners[1]);
            Line last = first;
            // Each line starts at the previous line's end so the outline stays connected; the line
            // after the loop closes it back to the first start.
            for (int i = 2; i < corners.Length; i++)
            {
                last = new Line(area, last.End, corners[i]);
            }
            new Line(area, last.End, first.Start);
            return area;
        }

        [Fact]
        public void FilesSaveAsPriveNexPdfAndImageAndOpenAgain()
        {
            TestPad pad = new TestPad();
            // One room named Hall, which the two saves below write first as a PriveNex file and
            // then as a PDF.
            SketchTests.Room(pad.Document, 70, 70, 140, 70).Name = "Hall";
            string rs = FileIn("hall.rs"), pdf = FileIn("hall.pdf"), base64 = FileIn("hall.txt");
            // Replies are queued in dialog order: the first Save As picks PriveNex and hall.rs,
            // the second picks PDF and hall.pdf.
            using (new Answers().SaveAs("PriveNex", rs).SaveAs("PDF", pdf))
            {
                pad.SaveAs();
                // Saving as a PriveNex file clears the dirty flag before the PDF save.
                Assert.False(pad.Dirty);
                pad.SaveAs();
            }
            // A PDF file starts with the %PDF header.
            Assert.Equal("%PDF", System.IO.File.ReadAllText(pdf).Substring(0, 4));

            // Save writes into the file the sketch came from, without asking.
            SketchTests.Room(pad.Document, 280, 70, 70, 70);
            pad.Save();
            // The two-room sketch is also kept as Base64 text, which the second Open below reads.
            System.IO.File.WriteAllText(base64, pad.Document.ToBase64String());
            // The pad is emptied so that each Open must bring the areas back.
            pad.CreateBlankSketch();
            Assert.Empty(pad.Document.Areas);

            // (The picture is saved last, in a folder of its own: Mono's file dialog can hang on
            // a folder of pictures.)
            string png = FileIn("pictures/hall.png");
            Directory.CreateDirectory(FileIn("pictures"));
            using (new Answers().File(rs).File(base64).SaveAs("Image", png))
            {
                // The first Open reads hall.rs, which Save updated to two rooms; the unnamed
                // second room reads as Area 2.
                Assert.True(pad.Open());
                Assert.Equal(new[] { "Hall", "Area 2" }, pad.Document.Areas.Select(a => a.Name).ToArray());
                // The second Open reads the Base64 text file and gives the same two areas.
                Assert.True(pad.Open());
                Assert.Equal(2, pad.Document.Areas.Count);
                // SaveAsEx takes the Image choice and writes the PNG, which must come out 800 by
                // 600.
                pad.SaveAsEx();
            }
            using (Image image = Image.FromFile(png))
            {
                Assert.Equal(new Size(800, 600), image.Size);
            }
        }

        [Fact]
        public void OpenReadsWebSketchesAndNothingOnceTheTrialIsOver()
        {
            TestPad pad = new TestPad();
            string json = FileIn("web.json");
            // Shared JSON parts: a zero focus and displacement, and an empty label.
            string point = "\"focus\":{\"x\":0,\"y\":0},\"displacement\":{\"x\":0,\"y\":0}";
            string label = "{\"type\":0,\"text\":\"\"," + point + "}";
            // Builds one straight line (arcHeight 0) from integer start and end coordinates.
            Func<int, int, int, int, string> line = (x1, y1, x2, y2) => "{\"start\":{\"x\":" + x1 + ",\"y\":" + y1 + "},\"end\":{\"x\":" + x2 + ",\"y\":" + y2 + "},\"arcHeight\":0,\"lengthLabel\":" + label + "}";
            // One closed rectangle of 4,000,000 by 3,000,000 with a baseUnit of 1,000,000, that is
            // 4 by 3 units, which must read back as 12 m.
            System.IO.File.WriteAllText(json, "{\"areaCollection\":[{\"lines\":[" + line(0, 0, 4000000, 0) + "," + line(4000000, 0, 4000000, 3000000) + "," + line(4000000, 3000000, 0, 3000000) + "," + line(0, 3000000, 0, 0) +
                "],\"multiplier\":1,\"textLabel\":{\"type\":0,\"text\":\"Office\"," + point + "},\"areaLabel\":" + label + "}],\"lineCollection\":[],\"labelCollection\":[],\"options\":{\"baseUnit\":1000000}}");
            // A metric sketch makes metres the unit of new sketches, and the trial is ended below:
            // both are put back.
            UOMs.UOM unit = ApplicationSettings.UOM;
            string name = ApplicationSettings.DesktopUserName, serial = ApplicationSettings.DesktopSerialNumber, installed = ApplicationSettings.DateInstalled;
            try
            {
                using (new Answers().File(json))
                {
                    Assert.True(pad.Open());
                }
                Area office = Assert.Single(pad.Document.Areas);
                Assert.Equal("Office", office.Name);
                Assert.Equal("12 m", office.AreaSizeText);

                // With the install date 16 days back, Open fails with a single Cannot Open dialog.
                ApplicationSettings.DateInstalled = DateTime.Now.AddDays(-16).ToLongDateString();
                using (Answers answers = new Answers().File(json))
                {
                    Assert.False(pad.Open());
                    Assert.Equal(new[] { "Cannot Open" }, answers.Seen);
                }
                // Assert.Same requires the very same Area object, so the failed Open leaves the
                // document in place.
                Assert.Same(office, pad.Document.Areas.Single());
            }
            finally
            {
                ApplicationSettings.UOM = unit;
                ApplicationSettings.DesktopUserName = name;
                ApplicationSettings.DesktopSerialNumber = serial;
                ApplicationSettings.DateInstalled = installed;
            }
        }

        [Fact]
        public void ClipboardCutCopyPasteAndDeleteUndoAsOneStepEach()
        {
            TestPad pad = new TestPad();
            Area room = SketchTests.Room(pad.Document, 70, 70, 140, 70);
            // Only the room is selected before Copy.
            pad.Document.DeselectAll();
            room.Select();
            pad.Copy();
            // Paste at 280,280 adds the copy as the second area and leaves only the copy selected.
            pad.Paste(new System.Drawing.Point(280, 280));
            Area copy = pad.Document.Areas[1];
            Assert.Equal(room.AreaSizeText, copy.AreaSizeText);
            Assert.Equal(new[] { copy }, pad.Document.Selection.Items.ToArray());

            // Cut removes the selected copy, leaving the room alone.
            pad.Cut();
            Assert.Same(room, pad.Document.Areas.Single());
            pad.Paste(new System.Drawing.Point(0, 280));
            pad.Document.DeselectAll();
            room.Select();
            pad.Delete();
            // The undo list is newest first, one entry per command. Three undos reverse Delete,
            // Paste and Cut, leaving the room and the first copy (2 areas); Redo reapplies Cut,
            // leaving one.
            Assert.Equal(new[] { "Delete", "Paste", "Cut", "Paste" }, pad.UndoDescriptions.Select(u => u.Description).ToArray());
            pad.Undo();
            pad.Undo();
            pad.Undo();
            Assert.Equal(2, pad.Document.Areas.Count);
            pad.Redo();
            Assert.Single(pad.Document.Areas);

            // Mono hands the picture to other programs only; this one can see that it is there.
            Clipboard.Clear();
            // The clipboard was cleared first, so ContainsImage reflects only this copy.
            pad.CopySketchToClipboardAsImage();
            Assert.True(Clipboard.ContainsImage());
        }

        [Fact]
        public void PrintedPageShowsTheSketchItsAreaSummaryAndBreakdown()
        {
            TestPad pad = new TestPad();
            Area room = LRoom(pad.Document);
            Area garage = SketchTests.Room(pad.Document, 210, 0, 70, 70);
            // The garage is not living area, and its second line gets an arc of height 14, which
            // the breakdown reports as one additive arc.
            garage.LivingArea = false;
            garage.Lines[1].ArcHeight = 14;
            // Both print settings start off, so the window must draw the summary and breakdown
            // without them and then leave them off.
            ApplicationSettings.PrintBreakdownPage = false;
            ApplicationSettings.PrintAreaSummary = false;

            // The breakdown window draws the page with both; the settings stay as they were.
            using (Answers answers = new Answers())
            {
                pad.ShowAreaBreakdown();
                Assert.Equal(new[] { "Area Breakdown" }, answers.Seen);
                Bitmap page = (Bitmap)answers.Picture;
                // Black at x 300, 15 rows above the bottom of the breakdown window's page, is
                // content that the plain page below lacks there.
                Assert.Equal(Color.FromArgb(0, 0, 0), page.GetPixel(300, page.Height - 15));
            }
            Assert.False(ApplicationSettings.PrintBreakdownPage || ApplicationSettings.PrintAreaSummary);

            using (Bitmap page = new Bitmap(850, 1100))
            {
                using (Graphics g = Graphics.FromImage(page))
                {
                    // With both settings off, Frame.Display on an 850 by 1100 page leaves that
                    // same pixel white.
                    Frame.Display(pad.Document, page.Width, page.Height, g);
                }
                Assert.Equal(Color.FromArgb(255, 255, 255), page.GetPixel(300, page.Height - 15));
            }

            BreakdownCalculator.BreakdownResults breakdown = PolygonBreakdownCalculator.ChooseBetterBreakdownCalculate(pad.Document, null);
            Assert.Equal(2, breakdown.Breakdowns[0].Triangles.Length);
            Assert.Empty(breakdown.Breakdowns[0].Arcs);
            Assert.True(Assert.Single(breakdown.Breakdowns[1].Arcs).Additive);
            // TotalArea is in square units: the pixel area divided by pixels per unit squared, to
            // two decimals; for example, 49 square pixels at 7 pixels per unit is 1.
            Assert.Equal((room.Size + garage.Size) / (float)System.Math.Pow(pad.Document.UOM.PixelsPerUnit, 2), breakdown.TotalArea, 2);
        }

        /// <summary>
        /// The page the program's print preview shows.
        /// </summary>
        private static Bitmap Previewed(EmbeddedSketch program)
        {
            // Picture holds the preview page once the dialog is answered and is returned after the
            // timer stops.
            using (Answers answers = new Answers())
            {
                AppTests.Click(program, "Printing_PrintPreview");
                return (Bitmap)answers.Picture;
            }
        }

        /// <summary>
        /// Prints with the program's Print button, OK in the print dialog, to the default printer:
        /// the CUPS PDF queue the README sets up, which writes into ~/PDF. Returns the one page
        /// printed, at 100 dots an inch like the preview's page.
        /// </summary>
        private Bitmap Printed(EmbeddedSketch program)
        {
            // Files already in the output folder are listed first, so only the PDF written by this
            // print is picked up.
            string outbox = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            Directory.CreateDirectory(outbox);
            string[] before = Directory.GetFiles(outbox);
            // Ok("") accepts the print dialog without changing any radio choice.
            using (new Answers().Ok(""))
            {
                AppTests.Click(program, "Printing_Print");
            }
            string pdf = null;
            // Polls every 200 ms for up to 60 s for a new PDF whose trimmed text ends with %%EOF,
            // so a partly written file is not taken.
            for (DateTime end = DateTime.Now.AddSeconds(60); pdf == null && DateTime.Now < end; System.Threading.Thread.Sleep(200))
                pdf = Directory.GetFiles(outbox, "*.pdf").Except(before).FirstOrDefault(f => System.IO.File.ReadAllText(f).TrimEnd().EndsWith("%%EOF"));
            Assert.NotNull(pdf);
            // pdftoppm renders at 100 dots an inch into PNG files named after the page prefix in
            // the test folder; Single below requires exactly one page.
            Process.Start("pdftoppm", "-r 100 -png \"" + pdf + "\" " + FileIn("page")).WaitForExit();
            System.IO.File.Delete(pdf);
            return new Bitmap(Assert.Single(Directory.GetFiles(folder, "page*.png")));
        }

        /// <summary>
        /// The most two pages differ in brightness (0 to 1) over any 20-pixel square.
        /// </summary>
        private static float Unlike(Bitmap a, Bitmap b)
        {
            float most = 0;
            // Only the overlap of the two pages is compared, in 20-pixel tiles from 0,0, and
            // partial edge tiles are skipped. A tile scores the absolute mean of its per-pixel
            // brightness differences, so differences of opposite sign cancel; 100 of 400 pixels
            // going from white to black scores 0.25.
            for (int x = 0; x + 20 <= System.Math.Min(a.Width, b.Width); x += 20)
                for (int y = 0; y + 20 <= System.Math.Min(a.Height, b.Height); y += 20)
                    most = System.Math.Max(most, System.Math.Abs(Enumerable.Range(0, 400).Sum(i => a.GetPixel(x + i % 20, y + i / 20).GetBrightness() - b.GetPixel(x + i % 20, y + i / 20).GetBrightness())) / 400);
            return most;
        }

        [Fact]
        public void PrintPutsThePreviewedPageOnThePdfPrinter()
        {
            using (EmbeddedSketch program = new EmbeddedSketch())
            {
                SketchPad pad = AppTests.All(program).OfType<SketchPad>().Single();
                LRoom(pad.Document).Name = "Hall";
                SketchTests.Room(pad.Document, 210, 0, 70, 70).LivingArea = false;
                ApplicationSettings.PrintAreaSummary = true;
                Bitmap preview = Previewed(program);
                // The preview and the printed page may differ by at most 0.15 in any tile.
                Assert.InRange(Unlike(preview, Printed(program)), 0, 0.15f);
            }
        }

        [Fact]
        public void LandscapeFromPageSetupIsPreviewedAndPrintedWhole()
        {
            using (EmbeddedSketch program = new EmbeddedSketch())
            {
                SketchPad pad = AppTests.All(program).OfType<SketchPad>().Single();
                SketchTests.Room(pad.Document, 0, 0, 420, 140);
                ApplicationSettings.PrintAreaSummary = true;
                // Page setup is accepted with Landscape checked, and both the preview and the
                // print must follow it.
                using (new Answers().Ok("Landscape"))
                {
                    AppTests.Click(program, "MainMenu_File_Print_PageSetup");
                }
                Bitmap preview = Previewed(program), page = Printed(program);
                Assert.True(preview.Width > preview.Height && page.Width > page.Height);
                // The drawing stops inside the page's margin.
                Assert.All(Enumerable.Range(0, preview.Height), y => Assert.True(preview.GetPixel(preview.Width - 50, y).GetBrightness() > 0.9f));
                Assert.InRange(Unlike(preview, page), 0, 0.15f);
            }
        }

        [Fact]
        public void BreakdownFollowsArcsThatCutInAndAreasDrawnAnticlockwise()
        {
            Sketch sketch = new Sketch();
            Area room = SketchTests.Room(sketch, 0, 0, 140, 70);
            // A negative arc height makes the arc cut into the room, which the breakdown reports
            // as a non-additive arc.
            room.Lines[0].ArcHeight = -14;
            Area other = new Area(sketch);
            // The points run up, right, then back, which is anticlockwise, as asserted just below.
            Line a = new Line(other, new PointF(200, 0), new PointF(200, 70));
            Line b = new Line(other, a.End, new PointF(300, 70));
            Line c = new Line(other, b.End, new PointF(250, 0));
            new Line(other, c.End, a.Start);
            Assert.False(other.IsClockWise);

            // Calculate is called directly here; the count check afterwards shows it neither adds
            // nor removes areas.
            BreakdownCalculator.BreakdownResults breakdown = BreakdownCalculator.Calculate(sketch);
            Assert.False(breakdown.Breakdowns[0].Arcs.Single().Additive);
            Assert.Equal(2, breakdown.Breakdowns[1].Triangles.Length);
            Assert.Equal((room.Size + other.Size) / (float)System.Math.Pow(sketch.UOM.PixelsPerUnit, 2), breakdown.TotalArea, 2);
            Assert.Equal(2, sketch.Areas.Count);
        }

        [Fact]
        public void SymbolsImportIntoTheListAndDropOntoThePad()
        {
            Symbol chair = new Symbol();
            SketchTests.Room(chair, 0, 0, 14, 14);
            // Three symbols in two categories, all with the same chair drawing; Serialize writes
            // them as one .rsf file.
            SymbolZip zip = new SymbolZip { new SymbolFile("Chair", "Furniture", chair), new SymbolFile("Bed", "Furniture", chair), new SymbolFile("Oak", "Trees", chair) };
            string file = FileIn("symbols.rsf");
            Serialization.Serialize(zip, file);

            TestPad pad = new TestPad();
            // The file path is passed as a file: URI.
            Assert.True(pad.ImportSymbolsFromURL(new Uri(file).AbsoluteUri, null));
            // The same file again is read from the library kept on disk.
            ApplicationSettings.DesktopSymbols = null;
            Assert.True(pad.ImportSymbolsFromURL(new Uri(file).AbsoluteUri, null));
            SymbolList list = new SymbolList();
            ComboBox categories = (ComboBox)list.Controls.Find("categoriesDropDown", true).Single();
            // Each category is listed once, and Furniture lists Bed before Chair, not in the zip's
            // order.
            Assert.Equal(new[] { "Furniture", "Trees" }, categories.Items.Cast<object>().Select(c => c.ToString()).ToArray());
            ListView symbols = (ListView)list.Controls.Find("Symbols", true).Single();
            Assert.Equal(new[] { "Bed", "Chair" }, symbols.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());

            // Dragged, a symbol lands where it is dropped; double-clicked, in the middle of the pad.
            Symbol bed = ApplicationSettings.DesktopSymbols.GetSymbols("Furniture")[0].ReadSymbolFromDisk();
            // The two placements are checked in insert order: first the drop point, then the pad's
            // visible centre.
            pad.Drop(bed, 140, 70);
            DraggingSymbolScreen.BeginDraggingSymbol(bed, pad, false);
            ContainerControl[] placed = pad.Document.Controls.OfType<ContainerControl>().ToArray();
            Assert.Equal(new[] { new PointF(140, 70), pad.VisibleCenterCoordinate }, placed.Select(p => p.Location).ToArray());
            // The newest undo entry is Insert Symbol.
            Assert.Equal("Insert Symbol", pad.UndoDescriptions.First().Description);
        }

        [Fact]
        public void SymbolFileGivesBackALargeSymbolWhole()
        {
            // 700,000 random bytes from a fixed seed, so every run uses the same data, and all of
            // it must come back.
            byte[] data = new byte[700000];
            new Random(1).NextBytes(data);
            Assert.Equal(data, new SymbolFile("Photo", "Pictures", data).File);
        }

        [Fact]
        public void ViewAndInsertCommands()
        {
            TestPad pad = new TestPad();
            // The 400 by 300 pad is smaller than the 1400 by 700 room, so CenterAndFit must zoom
            // out.
            pad.Size = new Size(400, 300);
            SketchTests.Room(pad.Document, 700, 700, 1400, 700);
            string svg = FileIn("box.svg"), photo = FileIn("pictures/photo.png");
            Directory.CreateDirectory(FileIn("pictures"));
            System.IO.File.WriteAllText(svg, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"40\" height=\"20\"><rect width=\"40\" height=\"20\" fill=\"red\"/></svg>");
            // A blank 1000 by 500 PNG; once inserted, it sits at the visible centre and is scaled
            // to half the pad's width.
            using (Bitmap bitmap = new Bitmap(1000, 500))
            {
                bitmap.Save(photo);
            }

            pad.CenterAndFit();
            // The room's screen bounds are its sketch coordinates times Magnification, and they
            // must lie inside the view port.
            Assert.True(pad.ViewPort.Contains(Rectangle.Round(new RectangleF(700 * pad.Magnification, 700 * pad.Magnification, 1400 * pad.Magnification, 700 * pad.Magnification))));

            using (new Answers().File(svg).File(photo))
            {
                pad.InsertSvg();
                pad.InsertPicture();
            }
            ContainerControl[] inserted = pad.Document.Controls.OfType<ContainerControl>().ToArray();
            Assert.Equal(new SizeF(40, 20), inserted[0].Size);
            Assert.Equal(pad.VisibleCenterCoordinate, inserted[1].Location);
            // Expected width in sketch units is half the client width over the magnification; a
            // 400-pixel client at 0.2 gives 1000.
            Assert.Equal(pad.ClientSize.Width / 2f / pad.Magnification, inserted[1].Size.Width, 1);
            Assert.Equal(new[] { "Insert Photo", "Insert SVG" }, pad.UndoDescriptions.Select(u => u.Description).ToArray());

            // Switching shading through the pad writes the application setting; the test turns it
            // back on afterwards.
            pad.ShowShading = false;
            Assert.False(ApplicationSettings.ShowShading);
            pad.ShowShading = true;
        }
    }
}
