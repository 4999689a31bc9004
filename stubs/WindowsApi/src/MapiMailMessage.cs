// Stand-in for MAPI mail (mapi32.dll, Windows only), which does not exist here. Only what
// compiling needs for now: a message collects its recipients and attachments, and ShowDialog
// throws PlatformNotSupportedException. The mail work replaces it.
using System;
using System.Collections.Generic;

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

        /// <summary>
        /// Opens the mail program's window for the message.
        /// </summary>
        public void ShowDialog(bool modal)
        {
            throw new PlatformNotSupportedException("MAPI mail needs Windows.");
        }
    }
}
