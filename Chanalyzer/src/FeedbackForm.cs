/*
 * Collects free-text feedback and an optional e-mail address, then sends both through
 * Feedback.sendUserFeedback when the button is clicked. The constructor lays out every control in
 * code, and the click handler is the only path to sending. Success ends the dialog with an OK
 * result, while failure reports an error and leaves the typed text in place for another try.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Chanalyzer
{
    /// <summary>
    /// Help ▸ Online Survey: the user's feedback and, if given, e-mail address, sent by
    /// Feedback.sendUserFeedback. A send that fails keeps the form open.
    /// </summary>
    public class FeedbackForm : Form
    {
        private Label feedbackTextLabel;
        private TextBox feedbackTextBox;
        private Label emailLabel;
        private TextBox emailTextBox;
        private Button sendButton;

        public FeedbackForm()
        {
            this.feedbackTextLabel = new Label { AutoSize = true, Location = new Point(12, 12), Text = FormLocalization.InfoViewerFeedbackText };
            this.feedbackTextBox = new TextBox { Multiline = true, Location = new Point(12, 35), Size = new Size(360, 120), Name = "feedbackTextBox" };
            this.emailLabel = new Label { AutoSize = true, Location = new Point(12, 168), Text = FormLocalization.InfoViewerFeedbackemail };
            this.emailTextBox = new TextBox { Location = new Point(130, 165), Size = new Size(242, 20), Name = "emailTextBox" };
            this.sendButton = new Button { Location = new Point(297, 198), Text = FormLocalization.InfoViewerFeedbackSend };
            this.sendButton.Click += new EventHandler(this.sendButton_Click);
            this.Controls.AddRange(new Control[] { this.feedbackTextLabel, this.feedbackTextBox, this.emailLabel, this.emailTextBox, this.sendButton });
            this.Text = FormLocalization.InfoViewerFeedback;
            // Fixed pixel layout: both text boxes end at x 372 (12+360 and 130+242), so a 384-wide
            // client area leaves an equal 12-pixel right margin.
            this.ClientSize = new Size(384, 235);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        private void sendButton_Click(object sender, EventArgs e)
        {
            // The call below runs on the UI thread, so the form does not respond until it returns,
            // and the wait cursor marks that time.
            Cursor = Cursors.WaitCursor;
            bool sent = Feedback.sendUserFeedback(feedbackTextBox.Text, emailTextBox.Text);
            Cursor = Cursors.Default;
            if (sent)
            {
                // Setting DialogResult closes a form shown with ShowDialog and returns OK to the
                // caller.
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this, Localizer.GetString("FeedbackNotSent"), Localizer.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
