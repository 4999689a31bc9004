/*
 * Builds a fixed-size, non-resizable dialog with a centred label showing the product text and the
 * running assembly's version, above an OK button docked along the bottom edge.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PriveNex
{
    /// <summary>
    /// The About box: the product and the version of this library.
    /// </summary>
    internal class About : Form
    {
        public About()
        {
            Text = "About PriveNex";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 120);

            System.Windows.Forms.Label text = new System.Windows.Forms.Label();
            // The version is read at run time from the metadata of the assembly that holds this
            // form.
            text.Text = "Jalsalin PriveNex\nSketching and area measurement\n\nVersion " + typeof(About).Assembly.GetName().Version;
            text.Dock = DockStyle.Fill;
            text.TextAlign = ContentAlignment.MiddleCenter;

            Button ok = new Button();
            ok.Text = "OK";
            // When the form is shown modally, this button closes it with DialogResult.OK, and
            // AcceptButton lets Enter press it.
            ok.DialogResult = DialogResult.OK;
            ok.Dock = DockStyle.Bottom;
            AcceptButton = ok;

            Controls.Add(text);
            Controls.Add(ok);
        }
    }
}
