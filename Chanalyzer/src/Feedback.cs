/*
 * Posts user feedback with the product version, use count and OS version as a URL-encoded form to
 * the configured feedback URL. The server's reply text is put on the clipboard, and the result
 * reports whether the exchange finished without a WebException.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Windows.Forms;

namespace Chanalyzer
{
    static class Feedback 
    {
        internal static bool sendUserFeedback(string feedback, string email)
        {
            WebRequest request = WebRequest.Create(Properties.Settings.Default.FeedbackUrl);
            // The 3000 ms timeout covers opening the request stream and getting the response;
            // running out of time raises a WebException, so the method returns false.
            request.Timeout = 3000;
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // Version, use count and OS string are not escaped, so only their spaces are changed
            // by the Replace below.
            string postStr = "field-2=" +
                "&field-1=" + Application.ProductVersion +
                "&field-3=" + Properties.Settings.Default.NumUses +
                "&field-5=" + Environment.OSVersion.VersionString +
                "&field-4=" + Uri.EscapeDataString(feedback);
            // The email must not be null; an address without '@' is left out.
            if (email.Length > 0 && email.Contains("@")) {
                postStr += "&field-6=" + Uri.EscapeDataString(email);
            }

            postStr += "&nid=438&op=Submit&form_id=survey_response_form";
            // Form encoding writes a space as '+', so spaces become '+'. The feedback and e-mail
            // are escaped above, so a '&', '=' or '+' typed in them does not change how the server
            // splits the fields.
            postStr = postStr.Replace(' ', '+');
            byte[] bytes = UTF8Encoding.UTF8.GetBytes(postStr); 
            // ContentLength is the UTF-8 byte count and must be set before the request stream is
            // opened.
            request.ContentLength = bytes.Length;

            Stream stream;
            StreamReader reader;

            try
            {
                stream = request.GetRequestStream();
                stream.Write(bytes, 0, bytes.Length);
                stream.Close();
                WebResponse response = request.GetResponse();
                stream = response.GetResponseStream();
                reader = new StreamReader(stream);
                string htmlResp = reader.ReadToEnd();
                Clipboard.SetDataObject(htmlResp);
                reader.Close();
                stream.Close();
                response.Close();
            }
            catch (WebException)
            {
                // Only WebException is caught; any other exception reaches the caller.
                return false;
            }
            return true;
        }
    }
}
