/*
 * Fetches a sketch from a SOAP web service, licences or validates it against an HTTP licensing
 * server, and loads the label, area and symbol libraries it refers to; it also saves sketches and
 * downloads plain files. Each SOAP client is built on CreateBinding, which reads proxy settings
 * from the current user's registry key named by REG_KEY_NAME. GetFromWeb fixes the order of work:
 * download the sketch fields, decode the sketch, then either licence a new sketch or verify an
 * existing one, and only then load the libraries. It reports each step to an optional
 * BackgroundWorker.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Collections.Generic;
using System.Diagnostics;
using PriveNex.RSWebSaving;
using System.Web.Services.Protocols;
using System.ServiceModel.Description;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ComponentModel;
using Microsoft.Win32;

namespace PriveNex
{
    class WebConnection
    {
        /// <summary>
        /// Subkey of HKEY_CURRENT_USER that holds the proxy settings read and written by the
        /// properties below.
        /// </summary>
        internal static string REG_KEY_NAME = @"Software\PriveNex";
        /// <summary>
        /// Set by GetFromWeb and used by Progress; while it is null, no progress is reported.
        /// </summary>
        private BackgroundWorker progressBackgroundWorker = null;

        /// <summary>
        /// The licensing loops try these servers in order and move to the next one only when a
        /// request throws.
        /// </summary>
        private string[] licencingServers = new string[] {
         Properties.Settings.Default.PriveNex_SketchPad_Licensing_WebLicence };

        public WebConnection()
        {
        }

        public static String UrlCombine(String part1, String part2)
        {
            bool part1EndsSlash = part1.EndsWith("/");

            if (part1EndsSlash)
                return part1 + part2;
            else
                return part1 + "/" + part2;
        }

        private System.ServiceModel.Channels.Binding CreateBinding(string url)
        {
            // Create a binding
            BasicHttpBinding binding = new BasicHttpBinding();
            
            // All four timeouts are one minute, or thirty minutes while a debugger is attached.
            TimeSpan tSpan = TimeSpan.FromMinutes(Debugger.IsAttached ? 30 : 1);

            binding.Name = "PriveNexSetupSoap";
            binding.CloseTimeout = tSpan;
            binding.OpenTimeout = tSpan;
            binding.ReceiveTimeout = tSpan;
            binding.SendTimeout = tSpan;

            // Update reader quotas
            binding.ReaderQuotas.MaxArrayLength = 10000000;
            // Message size, array length and string content limits are all raised to 10,000,000,
            // so replies up to that size are accepted.
            binding.MaxReceivedMessageSize = 10000000L;
            binding.ReaderQuotas.MaxStringContentLength = 10000000;
            // Transport security is switched on only for https URLs; other URLs keep the binding's
            // default security mode.
            if (url.ToLower().StartsWith("https://"))
                binding.Security.Mode = BasicHttpSecurityMode.Transport;

            string proxy = ProxyServer;
            bool proxyDefaultCredentials = ProxyDefaultCredentials;
            // An explicit proxy from the registry takes precedence. The system default proxy is
            // used only when no proxy is set and ProxyDefaultCredentials has not been turned off.
            if (!String.IsNullOrEmpty(proxy))
                binding.ProxyAddress = new Uri(proxy);
            binding.UseDefaultWebProxy = proxyDefaultCredentials && String.IsNullOrEmpty(proxy);
            
            binding.Security.Transport.ProxyCredentialType = ProxyCredentialType;

            RSCustomBinding theBinding = new RSCustomBinding(binding);
            // Keep-alive is switched off on the wrapper that the SOAP clients receive.
            theBinding.SetKeepAlive(false);
            
            return theBinding;
        }

        HttpProxyCredentialType ProxyCredentialType
        {
            get 
            {
                // An unset value means no proxy credentials. Any other value must be an enum
                // member name, or Enum.Parse throws. The setter stores the name through ToString,
                // so any value it writes parses back.
                string type = GetRegistryValue("ProxyCredentialType");
                if (String.IsNullOrEmpty(type))
                    return HttpProxyCredentialType.None;
                else
                    return (HttpProxyCredentialType)Enum.Parse(typeof(HttpProxyCredentialType), type);
            }
            set 
            { 
                SetRegistryValue("ProxyCredentialType", value.ToString());
            }
        }

        bool ProxyDefaultCredentials 
        {
            // Only a stored "false", in any letter case, turns this off. A missing value reads as
            // an empty string and so counts as true.
            get { return GetRegistryValue("ProxyDefaultCredentials").ToLower() != "false"; }
            set { SetRegistryValue("ProxyDefaultCredentials", value.ToString()); }
        }

        string ProxyServer 
        {
            get {return GetRegistryValue("Proxy"); }
            set { SetRegistryValue("Proxy", value); }
        }
        internal static string GetRegistryValue(String name)
        {
            // CreateSubKey opens the key and creates it if missing, so a missing key never makes
            // the read fail; an absent value becomes an empty string.
            return (Registry.CurrentUser.CreateSubKey(WebConnection.REG_KEY_NAME).GetValue(name) ?? "").ToString();
        }

        static private void SetRegistryValue(String name, String value)
        {
            Registry.CurrentUser.CreateSubKey(WebConnection.REG_KEY_NAME).SetValue(name, value);
        }

        public void SaveToWeb(string url, string sketchID, string SketchData, string thumnail)
        {
            Binding binding = CreateBinding(url);
            EndpointAddress endpointAddress = new EndpointAddress(url);
            SetupSoapClient client = new SetupSoapClient(binding, endpointAddress);

            // Only the ID, the sketch data and the thumbnail are sent; the other service arguments
            // are passed as null.
            client.SaveSketch(
                                    sketchID, 
                                    SketchData,
                                    null,
                                    thumnail,
                                    null,
                                    null,
                                    null
            );
        }

        public System.IO.Stream DownloadFile(string url, out bool fromCache)
        {
            Binding binding = CreateBinding(url);
            EndpointAddress endpointAddress = new EndpointAddress(url);

            WebRequest req = WebRequest.Create(url);
            // Revalidate allows a cached copy only after the server confirms it is current;
            // fromCache tells the caller which of the two happened.
            RequestCachePolicy policy = new RequestCachePolicy(RequestCacheLevel.Revalidate);
            req.CachePolicy = policy;

            DateTime manifestDateTime = DateTime.Now;
            HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
            Debug.WriteLine(resp.StatusCode);

            // Any status other than 200 that reaches this point is turned into an exception naming
            // the status and the URL.
            if (resp.StatusCode != HttpStatusCode.OK)
            {
                throw new Exception("Invalid URL Status code (" + resp.StatusCode.ToString() + ") '" + url + "'");
            }

            fromCache = resp.IsFromCache;
            // The caller receives the open response stream and is responsible for disposing it.
            return resp.GetResponseStream();
                
        }

        private void Progress(string msg)
        {
            // ReportProgress is always called with 0 percent; the message travels as the user
            // state.
            if (progressBackgroundWorker!= null)
                progressBackgroundWorker.ReportProgress(0, msg);
        }

        public WebSketchInfo GetFromWeb(string url, string sketchID, BackgroundWorker progress)
        {
            this.progressBackgroundWorker = progress;

            Binding binding = CreateBinding(url);
            EndpointAddress endpointAddress = new EndpointAddress(url);

            SetupSoapClient client = new SetupSoapClient(binding, endpointAddress);
            
            WebSketchInfo ws = new WebSketchInfo();

            ws.Url = url;
            ws.WebSketchID = sketchID;

            String[] webVars;
            // The web server keeps many kept alive connections open at a time causing the 
            // first request of the day to fail with this error message:
            //      "A connection that was expected to be kept alive was closed by the server."
            //
            // In that case the request is retried once.
            try
            {
                Progress("Downloading sketch...");
                // A null reply is taken to mean the server knows no sketch with this ID.
                webVars = client.GetSketch(sketchID, null, null, null);
                if (webVars == null)
                    throw new global::System.Exception("Invalid Sketch ID");
            }
            catch (System.ServiceModel.CommunicationException err)
            {
                // Only this exact message triggers the single retry; any other communication error
                // is rethrown unchanged.
                if (err.Message.Contains("A connection that was expected to be kept alive was closed by the server."))
                {
                    webVars = client.GetSketch(sketchID, null, null, null);
                }
                else
                {
                    throw;
                }
            }

            // The reply is positional and must hold at least six entries: company key, sketch
            // data, areas URL, symbols URL, labels URL and web name.
            ws.CompanyKey = webVars[0];
            ws.SketchData = webVars[1];
            ws.AreasUrl = webVars[2];
            ws.SymbolsUrl = webVars[3];
            ws.LabelsUrl = webVars[4];
            ws.WebName = webVars[5];

            Progress("Loading sketch...");
            // The cast makes this a plain reference test for null.
            if ((object)ws.SketchData == null)
            {
                throw new Exception("Sketch could not be retrieved.");
            }
			// An empty string, or the marker "new", means nothing has been saved yet, so a blank
			// sketch is created instead of decoding Base64.
			if (ws.SketchData == "" || ws.SketchData == "new") // empty sketch, first saving
			{
				ws.Sketch = new Sketch();
			}
			else
			{
				ws.Sketch = Sketch.FromBase64String(ws.SketchData);
			}

            // SketchID 0 marks an unlicensed sketch, which gets an ID from the licensing server.
            // Any other ID must be confirmed valid before the sketch is returned.
            if (ws.Sketch.SketchID == 0)
            {
                Progress("Creating licence...");
                CreateLicenceForSketch(ws.Sketch, ws.CompanyKey);
            }
            else
            {
                Progress("Verifying licence...");
                if (!ValidateLicenceForSketch(ws.Sketch, ws.CompanyKey))
                    throw new Exception("Sketch could not be verified.");
            }

            // Library loading failures are logged and swallowed, so the sketch is still returned.
            // Any library not yet loaded when the failure occurred stays null.
            try
            {
                Progress("Loading labels...");
                ws.Labels = ApplicationSettings.ImportLabelsFromURL(ws.LabelsUrl, null);
                Progress("Loading areas...");
                ws.Areas = ApplicationSettings.ImportAreaTemplatesFromURL(ws.AreasUrl, null);
                Progress("Loading symbols...");
                ws.Symbols = ApplicationSettings.ImportSymbolsFromUrl(ws.SymbolsUrl, null);
            }
            catch (Exception e)
            {
                RSLogging.Log("Error loading symbols, labels, or areas. " + e.ToString());
            }
        
            return ws;
        }

        private bool ValidateLicenceForSketch(Sketch sketch, string companyKey)
        {
            int sketchID = sketch.SketchID;

            // A server that throws is logged and the next one is tried. A server that answers
            // decides at once: any reply other than exactly "VALID" returns false without asking
            // the rest. If every server throws, the result is false.
            int i = 0;
            while (i < licencingServers.Length)
            {
                try
                {
                    WebClient wc = new WebClient();
                    // A null company key is sent as an empty key parameter.
                    string url = licencingServers[i] + "?version=1&action=edit&key=" + Uri.EscapeDataString(companyKey ?? "") + "&sketchID=" + sketchID.ToString();
                    RSLogging.Log("Attempting to verify sketch licence...");
                    string result = wc.DownloadString(url);

                    if (result == "VALID")
                    {
                        RSLogging.Log("Valid response from licence.");
                        return true;
                    }
                    else
                    {
                        RSLogging.Log("InValid response from licence '" + result + "'");
                        return false;
                    }
                }
                catch (Exception e)
                {
                    RSLogging.Log("Error getting licence for sketch. " + e.ToString());
                    i ++;
                }
            }

            return false;
        }

        private int LicenceNewWebSketch(string companyKey)
        {
            int retID = 0;
            int i = 0;
            while (i < licencingServers.Length)
            {
                try
                {
                    WebClient wc = new WebClient();
                    // A new licence is requested with sketchID set to Int32.MaxValue.
                    string url = licencingServers[i] + "?version=1&action=new&key=" + Uri.EscapeDataString(companyKey ?? "") + "&sketchID=" + Int32.MaxValue;
                    RSLogging.Log("Attempting to license sketch...");
                    string result = wc.DownloadString(url);

                    // The reply is split on Environment.NewLine and must read "Action: new" and
                    // then "SketchID: <n>". Each failed check logs and throws, which sends the
                    // loop on to the next server.
                    string[] lines = result.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

                    if (lines.Length < 2)
                    {
                        RSLogging.Log("Invalid response from licence '" + result + "'");
                        throw new Exception("Error code 1");
                    }

                    if (lines[0] != "Action: new")
                    {
                        RSLogging.Log("Invalid response from licence '" + result + "'");
                        throw new Exception("Error code 2");
                    }

                    if (!lines[1].StartsWith("SketchID: "))
                    {
                        RSLogging.Log("Invalid response from licence '" + result + "'");
                        throw new Exception("Erroc code 3");
                    }

                    // Substring skips the ten characters of "SketchID: ", so "SketchID: 42" yields
                    // 42. A failed parse leaves retID at 0.
                    if (!Int32.TryParse(lines[1].Substring(10, lines[1].Length - 10), out retID))
                    {
                        RSLogging.Log("Invalid response from licence '" + result + "'");
                        throw new Exception("Error code 4");
                    }

                    RSLogging.Log("Valid response from licence.");
                    // The first server that gives a well-formed reply ends the loop.
                    break;
                }
                catch (Exception e)
                {
                    RSLogging.Log("Error getting licence for sketch. " + e.ToString());
                    i ++;
                }
            }

            // An ID of 0, whether parsed or left over because every server failed, counts as no
            // licence.
            if (retID == 0)
                throw new Exception("Unable to licence sketch");
            return retID;
        }

        private void CreateLicenceForSketch(Sketch sketch, string companyKey)
        {
            // Precondition: only a sketch whose SketchID is 0 can be licenced here.
            if (sketch.SketchID != 0)
            {
                throw new Exception("Attempt to licence a sketch that is already licenced.");
            }

            WebConnection c = new WebConnection();
            int newLicence = c.LicenceNewWebSketch(companyKey);

            if (newLicence == 0)
            {
                throw new Exception("Couldn't License Sketch");
            }
            else
            {
                // The new ID is written into the sketch, so later loads of the saved sketch take
                // the validation path.
                sketch.SketchID = newLicence;
            }


        }
    }

    /// <summary>
    /// Holds the name/value pairs parsed from the web argument; RSParameters.GetWebParam looks
    /// values up here.
    /// </summary>
    class WebParseResults
    {
        internal Dictionary<String, String> Parameters { get; set; }
    }
}
