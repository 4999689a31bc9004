/*
 * Points the application's settings for the web saving setup service and the web licence at a free
 * loopback port. One test starts the app with a web sketch argument twice: first with nothing
 * listening, then with the saving service started on that port. The other test saves a drawn
 * sketch through the embedded control's Files_Save button and reads the files the service wrote
 * into the temporary folder. Dispose closes the service and removes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using EmbeddedPriveNex;
using Xunit;

namespace PriveNex.Tests
{
    /// <summary>
    /// Web sketches, kept by the web saving service (here the stand-in in stubs/WebSavingService,
    /// whose licence server refuses every sketch).
    /// </summary>
    [Collection("Settings")]
    public class WebTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "PriveNex.WebTests." + Path.GetRandomFileName());
        private readonly int port;
        private HttpListener service;

        public WebTests()
        {
            // Port 0 lets the system choose a free loopback port; stopping the listener releases
            // it so the service can bind to it later.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // Written before any code under test reads these settings; they are shared static
            // state, which is why the class is in the "Settings" collection.
            Properties.Settings.Default["PriveNex_SketchPad_RSWebSaving_Setup"] = Url;
            Properties.Settings.Default["PriveNex_SketchPad_Licensing_WebLicence"] = "http://127.0.0.1:" + port + "/WebLicence";
        }

        private string Url
        {
            get { return "http://127.0.0.1:" + port + "/Setup.asmx"; }
        }

        public void Dispose()
        {
            // Null when the test never started the service.
            if (service != null)
                service.Close();
            // The test itself never creates the folder, so it may not exist.
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Fact]
        public void WebStartLoadsTheSketchUntilItsLicenceIsRefused()
        {
            List<string> messages = new List<string>();
            // With nothing listening, Start still returns 0, and the failure shows as a single
            // "Cannot Open" box.
            Assert.Equal(0, AppTests.Start(new[] { "privenex.web.user?id=42" }, messages));
            Assert.StartsWith("Cannot Open: ", Assert.Single(messages));

            // Started only after the first run, so the same port now answers.
            service = WebSavingService.Program.Start(port, folder, "company");
            messages.Clear();
            Assert.Equal(0, AppTests.Start(new[] { "privenex.web.user?id=42" }, messages));
            Assert.Equal("Cannot Open: Unable to licence sketch", Assert.Single(messages));
        }

        [Fact]
        public void WebSketchIsSavedToTheService()
        {
            service = WebSavingService.Program.Start(port, folder, "company");
            List<string> messages = new List<string>();
            using (EmbeddedSketch control = new EmbeddedSketch())
            using (AppTests.MessageCloser(messages))
            {
                SketchPad pad = AppTests.All(control).OfType<SketchPad>().Single();
                // Both are set before saving so the save goes to the service under id "42"; the
                // checks below find its files as 42.sketch and 42.jpg.
                pad.WebStorageURL = Url;
                pad.Document.WebSketchID = "42";
                SketchTests.Room(pad.Document, 0, 0, 70, 84);
                ToolStrip files = AppTests.All(control).OfType<ToolStrip>().Single(t => t.Name == "Files");
                files.Items["Files_Save"].PerformClick();
            }
            Assert.Empty(messages);
            // The .sketch file holds Base64 text; one room was drawn, so one area comes back.
            Assert.Equal(1, Sketch.FromBase64String(File.ReadAllText(Path.Combine(folder, "42.sketch"))).Areas.Count);
            Assert.True(new FileInfo(Path.Combine(folder, "42.jpg")).Length > 0);
        }
    }
}
