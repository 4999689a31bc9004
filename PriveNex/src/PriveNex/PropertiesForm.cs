/*
 * Lays out a fixed, self-sizing dialog with a two-column table of captions and fields above a
 * strip holding OK and Cancel. Callers add rows with AddField or AddColorField, call ShowDialog,
 * and read the fields only when it returns OK. Each button's DialogResult closes the dialog with
 * that result, and AcceptButton and CancelButton map Enter and Esc to them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PriveNex
{
    /// <summary>
    /// The plain dialog the property editors share: a column of captioned fields above OK and
    /// Cancel.
    /// </summary>
    internal class PropertiesForm : Form
    {
        private readonly TableLayoutPanel fields = new TableLayoutPanel();

        public PropertiesForm(string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(8);

            // With two columns, each caption and field added in turn fill one row, and the table
            // grows a row for every further pair.
            fields.ColumnCount = 2;
            fields.AutoSize = true;
            fields.Dock = DockStyle.Fill;

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            // The strip fills from the right, so Cancel, added first, sits rightmost with OK to
            // its left.
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.AutoSize = true;
            buttons.Dock = DockStyle.Bottom;
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;

            // The control added last docks first, so buttons takes the bottom strip before fields
            // fills what remains; reversing the two adds would let fields cover the buttons.
            Controls.Add(fields);
            Controls.Add(buttons);
        }

        /// <summary>
        /// Adds a row: the caption, then the field.
        /// </summary>
        public T AddField<T>(string caption, T field) where T : Control
        {
            System.Windows.Forms.Label label = new System.Windows.Forms.Label();
            label.Text = caption;
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            // Every field gets the same width, while its caption keeps its own size at the left of
            // its cell.
            field.Width = 220;
            fields.Controls.Add(label);
            fields.Controls.Add(field);
            return field;
        }

        /// <summary>
        /// A button showing a colour, which picks another when clicked.
        /// </summary>
        public Button AddColorField(string caption, Color color)
        {
            Button button = AddField(caption, new Button());
            button.BackColor = color;
            button.Click += delegate
            {
                using (ColorDialog dialog = new ColorDialog())
                {
                    dialog.Color = button.BackColor;
                    // The dialog's colour is rebuilt with the alpha the button already had, so a
                    // picked colour never changes the field's transparency.
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        button.BackColor = Color.FromArgb(button.BackColor.A, dialog.Color);
                }
            };
            return button;
        }
    }
}
