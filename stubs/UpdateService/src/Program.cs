// Stand-in for the maker's update service, which UpdaterV3 calls: the SOAP operation
// GetLatestVersion of "services.asmx" and the download of the update package it names; also for
// Chanalyzer's vendor servers: the version file (any path ending "_version.txt") and the survey
// form (a form POST, printed and echoed).
// It offers the version given on its command line and packs the files of the given folder,
// on each download, as the package (gzip of a serialized PriveNex.Automatic_Updates.UpdatePackage).
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;
using PriveNex.Automatic_Updates;

namespace UpdateService
{
    public static class Program
    {
        private const string Response = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
            + "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
            + "<GetLatestVersionResponse xmlns=\"http://tempuri.org/\"><GetLatestVersionResult>"
            + "<VersionNumber>{0}</VersionNumber><HelpURL>{1}</HelpURL><UpdatePackageURL>{2}</UpdatePackageURL>"
            + "</GetLatestVersionResult></GetLatestVersionResponse></soap:Body></soap:Envelope>";

        private static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("Usage: UpdateService.exe Port LatestVersion PackageFolder [HelpURL]");
                return;
            }
            Start(int.Parse(args[0]), args[1], args[2], args.Length > 3 ? args[3] : "");
            Console.WriteLine("Offering version " + args[1] + " at http://127.0.0.1:" + args[0] + "/services.asmx until stopped.");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Answers on 127.0.0.1:port until the returned listener is closed: a SOAP POST gets the
        /// latest version, with the package URL only if it is newer than the caller's version;
        /// GET /update.package gets the packed folder.
        /// </summary>
        public static HttpListener Start(int port, string latestVersion, string packageFolder, string helpUrl)
        {
            string root = "http://127.0.0.1:" + port + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(root);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    try
                    {
                        byte[] body;
                        if (context.Request.ContentType == "application/x-www-form-urlencoded")
                        {
                            // Chanalyzer's survey (Feedback.sendUserFeedback): the fields received, as a page.
                            string form = HttpUtility.UrlDecode(new StreamReader(context.Request.InputStream).ReadToEnd());
                            Console.WriteLine("Survey response: " + form);
                            body = Encoding.UTF8.GetBytes("<html><body>Received: " + SecurityElement.Escape(form) + "</body></html>");
                            context.Response.ContentType = "text/html; charset=utf-8";
                        }
                        else if (context.Request.HttpMethod == "POST")
                        {
                            XmlDocument request = new XmlDocument();
                            request.Load(context.Request.InputStream);
                            string current = request.GetElementsByTagName("currentVersion", "http://tempuri.org/")[0].InnerText;
                            string url = new Version(latestVersion) > new Version(current) ? root + "update.package" : "";
                            body = Encoding.UTF8.GetBytes(string.Format(Response, SecurityElement.Escape(latestVersion), SecurityElement.Escape(helpUrl), url));
                            context.Response.ContentType = "text/xml; charset=utf-8";
                        }
                        else if (context.Request.Url.AbsolutePath.EndsWith("_version.txt"))
                        {
                            // Chanalyzer's update check (Version.GetLatestVersion) reads the plain version.
                            body = Encoding.UTF8.GetBytes(latestVersion);
                        }
                        else if (context.Request.Url.AbsolutePath == "/update.package")
                        {
                            MemoryStream package = new MemoryStream();
                            using (GZipStream zip = new GZipStream(package, CompressionMode.Compress))
                                new BinaryFormatter().Serialize(zip, new UpdatePackage(packageFolder));
                            body = package.ToArray();
                        }
                        else
                        {
                            context.Response.StatusCode = 404;
                            body = new byte[0];
                        }
                        context.Response.OutputStream.Write(body, 0, body.Length);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        context.Response.StatusCode = 500;
                    }
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }
    }
}
