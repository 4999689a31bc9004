using System;
using System.Text;
using System.Windows.Forms;

namespace Chanalyzer
{
    /// <summary>
    /// The Wi-Fi or ZigBee report of a tab: grade, duty cycle, average floor and average peak of
    /// each channel in view, refreshed from the statistics every second while shown. Closing only
    /// hides it, so the tab can show it again.
    /// </summary>
    public class ReportForm : Form
    {
        private const int UPDATE_INTERVAL = 1000;

        private Statistics _stats;
        private DataGridView channelGridView;
        private Button copyButton;
        private Button closeButton;
        private Timer updateTimer;

        public ReportForm(Statistics stats, string sourceName)
        {
            _stats = stats;
            InitializeComponent();
            Text = (stats.Type == Statistics.ChannelType.Wifi ? FormLocalization.ReportFormWiFi : FormLocalization.ReportFormZigbee) + " - " + sourceName;
            // Filling the grid now means it has rows when first shown, since the timer starts only
            // on becoming visible and first ticks a second later.
            UpdateReport();
        }

        private void InitializeComponent()
        {
            this.channelGridView = new DataGridView();
            this.copyButton = new Button();
            this.closeButton = new Button();
            this.updateTimer = new Timer();
            // 
            // channelGridView
            // 
            this.channelGridView.AllowUserToAddRows = false;
            this.channelGridView.AllowUserToDeleteRows = false;
            this.channelGridView.ReadOnly = true;
            this.channelGridView.RowHeadersVisible = false;
            this.channelGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.channelGridView.Dock = DockStyle.Top;
            this.channelGridView.Height = 300;
            // Columns in the order of Channel.Data.
            this.channelGridView.Columns.Add("Channel", FormLocalization.ReportFormChannel);
            this.channelGridView.Columns.Add("Grade", FormLocalization.ReportFormGrade);
            this.channelGridView.Columns.Add("DutyCycle", FormLocalization.ReportFormDutyCycle);
            this.channelGridView.Columns.Add("AverageFloor", FormLocalization.ReportFormAverageFloor);
            this.channelGridView.Columns.Add("AveragePeak", FormLocalization.ReportFormAveragePeak);
            this.channelGridView.Columns["DutyCycle"].DefaultCellStyle.Format = "P0";
            this.channelGridView.Columns["AverageFloor"].DefaultCellStyle.Format = "f1";
            this.channelGridView.Columns["AveragePeak"].DefaultCellStyle.Format = "f1";
            // 
            // copyButton
            // 
            this.copyButton.Location = new System.Drawing.Point(232, 310);
            this.copyButton.Text = FormLocalization.ReportFormCopy;
            this.copyButton.Click += new EventHandler(this.copyButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(316, 310);
            this.closeButton.Text = FormLocalization.ReportFormClose;
            this.closeButton.Click += new EventHandler(this.closeButton_Click);
            // 
            // updateTimer
            // 
            this.updateTimer.Interval = UPDATE_INTERVAL;
            this.updateTimer.Tick += new EventHandler(this.updateTimer_Tick);
            // 
            // ReportForm
            // 
            this.ClientSize = new System.Drawing.Size(400, 342);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.Controls.Add(this.channelGridView);
            this.Controls.Add(this.copyButton);
            this.Controls.Add(this.closeButton);
            this.CancelButton = this.closeButton;
        }

        private void UpdateReport()
        {
            _stats.Update();
            channelGridView.Rows.Clear();
            foreach (Channel channel in _stats.Channels)
            {
                if (channel.InView)
                {
                    channelGridView.Rows.Add(channel.Data);
                }
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // A hidden report stops ticking, so it no longer calls _stats.Update every second.
            updateTimer.Enabled = Visible;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Only a user close becomes a hide. Other close reasons, such as the owner or the
            // application closing, still close the form.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void updateTimer_Tick(object sender, EventArgs e)
        {
            UpdateReport();
        }

        private void copyButton_Click(object sender, EventArgs e)
        {
            // Tab-separated, a header line and a line per channel, as a spreadsheet pastes it.
            StringBuilder text = new StringBuilder();
            foreach (DataGridViewColumn column in channelGridView.Columns)
            {
                text.Append(column.HeaderText).Append(column.Index < channelGridView.Columns.Count - 1 ? "\t" : "\r\n");
            }
            foreach (DataGridViewRow row in channelGridView.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    // FormattedValue copies the text as shown, with the P0 and f1 formats applied.
                    text.Append(cell.FormattedValue).Append(cell.ColumnIndex < row.Cells.Count - 1 ? "\t" : "\r\n");
                }
            }
            // The header line always exists, so the text is never empty, which SetText rejects.
            Clipboard.SetText(text.ToString());
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is not in a components container, so it is disposed here directly.
                updateTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
