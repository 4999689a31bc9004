using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Chanalyzer
{
    /// <summary>
    /// Carries one dialog action to the handlers. SendExceptionDetails is true only for the close
    /// event after Send was chosen, and the link events always pass false. UserPrefChecked is the
    /// check box state when the event is raised.
    /// </summary>
    public class SendExceptionClickEventArgs : EventArgs
    {
        private bool _sendExceptionDetails;
        private Exception _unhandledException;
        private bool _userPrefChecked;

        public SendExceptionClickEventArgs(bool sendExceptionDetails, Exception unhandledException, bool userPrefChecked)
        {
            _sendExceptionDetails = sendExceptionDetails;
            _unhandledException = unhandledException;
            _userPrefChecked = userPrefChecked;
        }

        public bool SendExceptionDetails { get { return _sendExceptionDetails; } }
        public Exception UnhandledException { get { return _unhandledException; } }
        public bool UserPrefChecked { get { return _userPrefChecked; } }
    }

    /// <summary>
    /// Catches the exceptions nothing else handles, on the UI thread and on any other, and shows
    /// a dialog for each: the report can be shown or copied, and closing it sends the details or
    /// not. The check box shows UserPrefText and UserPrefChecked, and its state goes back to the
    /// send handler. No window is made until an exception arrives.
    /// </summary>
    public class UnhandledExceptionDlg
    {
        public delegate void SendExceptionClickHandler(object sender, SendExceptionClickEventArgs args);

        public event SendExceptionClickHandler OnShowErrorReportClick;
        public event SendExceptionClickHandler OnSendExceptionClick;
        public event SendExceptionClickHandler OnCopyToClipboardClick;

        private bool _userPrefChecked;
        private string _userPrefText = string.Empty;

        public UnhandledExceptionDlg()
        {
            // Application.ThreadException receives exceptions from the Windows Forms message loop,
            // and the AppDomain event receives those from other threads. This class never removes
            // either handler, so the instance stays reachable while the app domain lives.
            Application.ThreadException += new ThreadExceptionEventHandler(OnThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
        }

        public bool UserPrefChecked
        {
            get { return _userPrefChecked; }
            set { _userPrefChecked = value; }
        }

        public string UserPrefText
        {
            get { return _userPrefText; }
            set { _userPrefText = value; }
        }

        private void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ShowDialog(e.Exception);
        }

        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object. The cast gives null for a thrown value that is
            // not an Exception.
            ShowDialog(e.ExceptionObject as Exception);
        }

        private void ShowDialog(Exception exception)
        {
            // Disposing the form also disposes its child controls. The send event is raised inside
            // the block, while the check box can still be read.
            using (Form form = new Form())
            {
                Label captionLabel = new Label();
                Label descriptionLabel = new Label();
                LinkLabel reportLink = new LinkLabel();
                LinkLabel copyLink = new LinkLabel();
                CheckBox userPrefCheckBox = new CheckBox();
                Button sendButton = new Button();
                Button notSendButton = new Button();

                form.Text = FormLocalization.UnhandledExDlgFormTitle;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = form.MinimizeBox = false;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ClientSize = new Size(420, 220);

                captionLabel.Text = FormLocalization.UnhandledlabelCaption;
                captionLabel.Font = new Font(form.Font, FontStyle.Bold);
                captionLabel.SetBounds(12, 12, 396, 20);
                descriptionLabel.Text = FormLocalization.UnhandledlabelDescription + "\r\n" + exception.Message;
                descriptionLabel.SetBounds(12, 36, 396, 70);
                reportLink.Text = FormLocalization.UnhandledlinkLabelData;
                reportLink.SetBounds(12, 110, 200, 20);
                // The links do not close the dialog, so they can be clicked any number of times.
                // Each click reads the check box at that moment.
                reportLink.LinkClicked += delegate { Fire(OnShowErrorReportClick, false, exception, userPrefCheckBox.Checked); };
                copyLink.Text = FormLocalization.UnhandledlabelLinkTitle;
                copyLink.SetBounds(216, 110, 192, 20);
                copyLink.LinkClicked += delegate { Fire(OnCopyToClipboardClick, false, exception, userPrefCheckBox.Checked); };
                userPrefCheckBox.Text = _userPrefText;
                userPrefCheckBox.Checked = _userPrefChecked;
                userPrefCheckBox.SetBounds(12, 140, 396, 20);
                sendButton.Text = FormLocalization.UnhandledbuttonSend;
                sendButton.SetBounds(208, 180, 96, 26);
                // A button with a DialogResult closes the modal form with that result. Closing
                // from the title bar gives Cancel, which counts as not sending.
                sendButton.DialogResult = DialogResult.Yes;
                notSendButton.Text = FormLocalization.UnhandledbuttonNotSend;
                notSendButton.SetBounds(312, 180, 96, 26);
                notSendButton.DialogResult = DialogResult.No;

                form.Controls.AddRange(new Control[] { captionLabel, descriptionLabel, reportLink, copyLink, userPrefCheckBox, sendButton, notSendButton });
                // Enter chooses Send and Escape chooses Not Send.
                form.AcceptButton = sendButton;
                form.CancelButton = notSendButton;

                bool send = form.ShowDialog() == DialogResult.Yes;
                // Raised once per dialog whether or not Send was chosen. The send flag tells the
                // handler which.
                Fire(OnSendExceptionClick, send, exception, userPrefCheckBox.Checked);
            }
        }

        /// <summary>
        /// Raises nothing when no handler is attached.
        /// </summary>
        private void Fire(SendExceptionClickHandler handler, bool send, Exception exception, bool userPrefChecked)
        {
            if (handler != null)
            {
                handler(this, new SendExceptionClickEventArgs(send, exception, userPrefChecked));
            }
        }
    }
}
