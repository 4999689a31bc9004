/*
 * Shows a dialog listing the devices held by the shared DeviceManager instance and returns the
 * ones the user picks. The constructor builds the controls and then fills the list with one item
 * per device, in the manager's order. SelectedDevices relies on that order to turn list indices
 * back into devices after the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using RalnoVan.WiSpy;
using RalnoVan.Utils;
using RalnoVan.Core.IO;

namespace Chanalyzer
{
	public class  DeviceOpenForm : Form
	{
		/// <summary>
		/// Maps each selected list index to the same position in the manager's Devices, so it is
		/// correct only while the list has exactly one item per device in that order. It is empty
		/// when nothing was selected, which can happen after pressing OK.
		/// </summary>
		public List<Device> SelectedDevices 
		{ 
			get 
			{ 
                List<Device> selectedDevices = new List<Device>();

                foreach (int deviceIndex in deviceList.SelectedIndices)
                {
                    selectedDevices.Add(_deviceManager.Devices[deviceIndex]);
                }

			    return selectedDevices; 
			} 
		}

        private DeviceManager _deviceManager;
        private IContainer components;
        private ListView deviceList;
        private ImageList largeImageList;
        private ButtonX closeButton;
        private ButtonX openButton;

		public DeviceOpenForm()
		{
			InitializeComponent();
            _deviceManager = Singleton<DeviceManager>.Instance;
            BindData();
		}

        private void BindData()
        {
            int imageIndex = 0;
            // Clearing removes the "Test" placeholder that InitializeComponent adds, because
            // BindData runs after it in the constructor.
            deviceList.Items.Clear();

            foreach (Device device in _deviceManager.Devices)
            {
                switch (device.Type)
                {
                    case FileType.Device:
                        imageIndex = 0;
                        break;

                    case FileType.Network:
                        imageIndex = 1;
                        break;
                }

                ListViewItem newItem = new ListViewItem(device.Description, imageIndex);

                deviceList.Items.Add(newItem);
            }
        }

		private void openButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void deviceList_DoubleClick(object sender, EventArgs e)
		{
            // A double-click on empty space is ignored, so this path returns OK only with a
            // selection.
            if (deviceList.SelectedItems.Count > 0)
            {
                this.DialogResult = DialogResult.OK;
                Close();
            }
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ListViewItem testItem = new ListViewItem("Test");
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DeviceOpenForm));
            this.deviceList = new ListView();
            this.largeImageList = new ImageList(this.components);
            this.closeButton = new ButtonX();
            this.openButton = new ButtonX();
            this.SuspendLayout();
            // 
            // deviceList
            // 
            this.deviceList.Dock = DockStyle.Fill;
            this.deviceList.Items.AddRange(new ListViewItem[] { testItem });
            this.deviceList.LargeImageList = this.largeImageList;
            this.deviceList.Location = new Point(12, 12);
            this.deviceList.Name = "deviceList";
            this.deviceList.Size = new Size(376, 252);
            this.deviceList.TabIndex = 0;
            this.deviceList.UseCompatibleStateImageBehavior = false;
            this.deviceList.DoubleClick += new EventHandler(this.deviceList_DoubleClick);
            // 
            // largeImageList
            // 
            this.largeImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.largeImageList.ImageSize = new Size(48, 48);
            this.largeImageList.Images.Add((Image)resources.GetObject("largeImageList.Images"));
            this.largeImageList.Images.Add((Image)resources.GetObject("largeImageList.Images1"));
            this.largeImageList.TransparentColor = Color.Transparent;
            this.largeImageList.Images.SetKeyName(0, "usb-48x48.png");
            this.largeImageList.Images.SetKeyName(1, "network-48x48.png");
            // 
            // closeButton
            // 
            this.closeButton.AccessibleRole = AccessibleRole.PushButton;
            this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.closeButton.DialogResult = DialogResult.Cancel;
            this.closeButton.Location = new Point(240, 279);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(65, 20);
            this.closeButton.Style = eDotNetBarStyle.OfficeXP;
            this.closeButton.TabIndex = 15;
            this.closeButton.Text = "Cancel";
            // 
            // openButton
            // 
            this.openButton.AccessibleRole = AccessibleRole.PushButton;
            this.openButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.openButton.Location = new Point(323, 279);
            this.openButton.Name = "openButton";
            this.openButton.Size = new Size(65, 20);
            this.openButton.Style = eDotNetBarStyle.OfficeXP;
            this.openButton.TabIndex = 14;
            this.openButton.Text = "OK";
            this.openButton.Click += new EventHandler(this.openButton_Click);
            // 
            // DeviceOpenForm
            // 
            this.AcceptButton = this.openButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(36, 36, 36);
            this.BackgroundImage = Chanalyzer.Properties.Resources.waves;
            this.BackgroundImageLayout = ImageLayout.Center;
            this.CancelButton = this.closeButton;
            this.ClientSize = new Size(400, 314);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.openButton);
            this.Controls.Add(this.deviceList);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeviceOpenForm";
            this.Padding = new Padding(12, 12, 12, 50);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Open Device";
            this.ResumeLayout(false);
        }
	}
}
