// Stand-in for the maker's web saving service, which PriveNex's WebConnection calls: the SOAP
// operations GetSketch and SaveSketch of "Setup.asmx" (RSWebSaving.SetupSoap), keeping each sketch
// (its base 64 data, and its thumbnail as a JPEG) in a file of the given folder, and the web
// licence server (GET .../WebLicence?version=1&action=...), which refuses every sketch.
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace WebSavingService
{
    public static class Program
    {
        private const string Soap = "http://schemas.xmlsoap.org/soap/envelope/", Tempuri = "http://tempuri.org/";

        private static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: WebSavingService.exe Port SketchFolder [CompanyKey]");
                return;
            }
            Start(int.Parse(args[0]), args[1], args.Length > 2 ? args[2] : "");
            Console.WriteLine("Keeping sketches in " + args[1] + " at http://127.0.0.1:" + args[0] + "/Setup.asmx until stopped.");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Answers on 127.0.0.1:port until the returned listener is closed: a SOAP POST of
        /// GetSketch gets [companyKey, sketch data ("new" for an id not saved yet), areas,
        /// symbols and labels URLs (none), the id as the web name]; SaveSketch keeps the sketch
        /// under its id in folder. Any GET (the licence server) is answered "INVALID".
        /// </summary>
        public static HttpListener Start(int port, string folder, string companyKey)
        {
            Directory.CreateDirectory(folder);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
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
                        string body = "INVALID";
                        if (context.Request.HttpMethod == "POST")
                        {
                            XmlDocument request = new XmlDocument();
                            request.Load(context.Request.InputStream);
                            XmlElement call = (XmlElement)request.GetElementsByTagName("Body", Soap)[0].FirstChild;
                            string id = call["id", Tempuri].InnerText;
                            string file = Path.Combine(folder, Uri.EscapeDataString(id));
                            string result = "";
                            if (call.LocalName == "GetSketch")
                            {
                                string data = File.Exists(file + ".sketch") ? File.ReadAllText(file + ".sketch") : "new";
                                foreach (string value in new[] { companyKey, data, "", "", "", id })
                                    result += "<string>" + SecurityElement.Escape(value) + "</string>";
                                result = "<GetSketchResult>" + result + "</GetSketchResult>";
                            }
                            else if (call.LocalName == "SaveSketch")
                            {
                                File.WriteAllText(file + ".sketch", call["sketchData", Tempuri].InnerText);
                                File.WriteAllBytes(file + ".jpg", Convert.FromBase64String(call["thumbNail", Tempuri].InnerText));
                            }
                            else
                                throw new NotSupportedException(call.LocalName);
                            body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + Soap + "\"><soap:Body>"
                                + "<" + call.LocalName + "Response xmlns=\"" + Tempuri + "\">" + result + "</" + call.LocalName + "Response>"
                                + "</soap:Body></soap:Envelope>";
                            context.Response.ContentType = "text/xml; charset=utf-8";
                        }
                        byte[] bytes = Encoding.UTF8.GetBytes(body);
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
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
