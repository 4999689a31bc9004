// Stand-in for MAPI mail (mapi32.dll: the Windows mail program's compose window), which does not
// exist here. ShowDialog puts the message (recipients, subject, body and the attached files) as a
// MIME .eml file into the outbox folder, Outbox under the temp folder, where a mail program can
// send it, and tells the user where it is in a message box (modal either way).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace RalnoVan.Utils
{
    public class MapiMailMessage
    {
        private string _subject;
        private string _body;
        private List<string> _recipients = new List<string>();
        private List<string> _files = new List<string>();

        public MapiMailMessage(string subject, string body)
        {
            _subject = subject;
            _body = body;
        }

        public List<string> Recipients
        {
            get { return _recipients; }
        }

        public List<string> Files
        {
            get { return _files; }
        }

        public static string Outbox
        {
            get { return Path.Combine(Path.GetTempPath(), "Outbox"); }
        }

        /// <summary>
        /// Opens the mail program's window for the message.
        /// </summary>
        public void ShowDialog(bool modal)
        {
            string boundary = "=_" + Guid.NewGuid().ToString("N");
            StringBuilder mail = new StringBuilder();
            mail.Append("To: " + string.Join(", ", _recipients.ToArray()) + "\r\n");
            mail.Append("Subject: " + Header(_subject) + "\r\n");
            mail.Append("Date: " + DateTime.Now.ToString("ddd, dd MMM yyyy HH:mm:ss ", System.Globalization.CultureInfo.InvariantCulture) + DateTime.Now.ToString("zzz").Replace(":", "") + "\r\n");
            mail.Append("MIME-Version: 1.0\r\n");
            mail.Append("Content-Type: multipart/mixed; boundary=\"" + boundary + "\"\r\n\r\n");
            mail.Append("--" + boundary + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Transfer-Encoding: base64\r\n\r\n");
            mail.Append(Base64(Encoding.UTF8.GetBytes(_body ?? "")));
            foreach (string file in _files)
            {
                string name = Header(Path.GetFileName(file));
                mail.Append("--" + boundary + "\r\nContent-Type: application/octet-stream; name=\"" + name + "\"\r\n");
                mail.Append("Content-Transfer-Encoding: base64\r\nContent-Disposition: attachment; filename=\"" + name + "\"\r\n\r\n");
                mail.Append(Base64(File.ReadAllBytes(file)));
            }
            mail.Append("--" + boundary + "--\r\n");

            Directory.CreateDirectory(Outbox);
            string path = Path.Combine(Outbox, DateTime.Now.ToString("yyyyMMdd-HHmmss-") + boundary.Substring(2, 8) + ".eml");
            File.WriteAllText(path, mail.ToString(), Encoding.ASCII);
            MessageBox.Show("There is no mail program here. The message was put into the outbox:\r\n" + path, _subject);
        }

        /// <summary>
        /// Header text, encoded as UTF-8 words when it is not plain ASCII.
        /// </summary>
        private static string Header(string text)
        {
            foreach (char c in text ?? "")
            {
                if (c > 126 || c < 32)
                {
                    return "=?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(text)) + "?=";
                }
            }
            return text;
        }

        private static string Base64(byte[] data)
        {
            string text = Convert.ToBase64String(data, Base64FormattingOptions.InsertLineBreaks);
            return text.Length == 0 ? "\r\n" : text + "\r\n";
        }
    }
}
