using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace Chanalyzer
{
    /// <summary>
    /// Asks for the address and port of a server whose analyzers are to be opened (File ▸ IP socket).
    /// </summary>
    public class NetworkForm : Form
    {
        private Label label5;
        private Label label6;
        private Label label7;
        private TextBox addressTextBox;
        private NumericUpDown portUpDown;
        private ButtonX buttonX1;
        private ButtonX cancelButton;

        public NetworkForm()
        {
            InitializeComponent();
        }

        public string Address
        {
            // Leading and trailing blanks are dropped. An address field holding only spaces reads
            // as an empty string.
            get { return addressTextBox.Text.Trim(); }
            set { addressTextBox.Text = value; }
        }

        public int Port
        {
            get { return (int)portUpDown.Value; }
            // portUpDown keeps the default Minimum of 0 and has a Maximum of 65535. Setting a
            // value outside 0..65535 throws ArgumentOutOfRangeException.
            set { portUpDown.Value = value; }
        }

        private void InitializeComponent()
        {
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.addressTextBox = new TextBox();
            this.portUpDown = new NumericUpDown();
            this.buttonX1 = new ButtonX();
            this.cancelButton = new ButtonX();
            ((ISupportInitialize)this.portUpDown).BeginInit();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.Location = new Point(12, 12);
            this.label5.Name = "label5";
            this.label5.Size = new Size(276, 30);
            this.label5.Text = FormLocalization.networkFormlabel5;
            // 
            // label6
            // 
            this.label6.Location = new Point(12, 51);
            this.label6.Name = "label6";
            this.label6.Size = new Size(80, 13);
            this.label6.Text = FormLocalization.networkFormlabel6;
            // 
            // addressTextBox
            // 
            this.addressTextBox.Location = new Point(98, 48);
            this.addressTextBox.Name = "addressTextBox";
            this.addressTextBox.Size = new Size(190, 20);
            this.addressTextBox.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.Location = new Point(12, 77);
            this.label7.Name = "label7";
            this.label7.Size = new Size(80, 13);
            this.label7.Text = FormLocalization.networkFormlabel7;
            // 
            // portUpDown
            // 
            this.portUpDown.Location = new Point(98, 74);
            this.portUpDown.Maximum = 65535;
            this.portUpDown.Name = "portUpDown";
            this.portUpDown.Size = new Size(80, 20);
            this.portUpDown.TabIndex = 1;
            // 
            // buttonX1
            // 
            this.buttonX1.AccessibleRole = AccessibleRole.PushButton;
            this.buttonX1.DialogResult = DialogResult.OK;
            this.buttonX1.Location = new Point(152, 110);
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Size = new Size(65, 20);
            this.buttonX1.Style = eDotNetBarStyle.OfficeXP;
            this.buttonX1.TabIndex = 2;
            this.buttonX1.Text = FormLocalization.networkFormbuttonX1;
            // 
            // cancelButton
            // 
            this.cancelButton.AccessibleRole = AccessibleRole.PushButton;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(223, 110);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(65, 20);
            this.cancelButton.Style = eDotNetBarStyle.OfficeXP;
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = FormLocalization.networkFormcancelButton;
            // 
            // NetworkForm
            // 
            this.AcceptButton = this.buttonX1;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(300, 142);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.addressTextBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.portUpDown);
            this.Controls.Add(this.buttonX1);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = Chanalyzer.Properties.Resources.App_Icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetworkForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = FormLocalization.networkForm;
            ((ISupportInitialize)this.portUpDown).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
