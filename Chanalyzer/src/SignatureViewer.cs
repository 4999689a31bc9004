/*
 * Shows device signatures from the shared signature collection as SigView controls in a vertical
 * scrolling panel, filtered by the current band and the category picked in the combo box. The
 * constructor fills the combo box with "All" plus each device category and builds one SigView per
 * signature, each reporting clicks to OnSigViewChanged. Setting Band, setting SelectedCategory, or
 * changing the combo box rebuilds the panel's contents, and every shown view is sized to the
 * panel's usable width. Selection is exclusive, and subscribers to SignatureSelectionChanged
 * receive the selected signature or null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Chanalyzer
{
	public class SignatureViewer : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.FlowLayoutPanel signaturesLayoutPanel;
        private System.Windows.Forms.ComboBox profileTypeComboBox;
        private System.Windows.Forms.Panel panel1;
        protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#region Component Designer generated code
		
		private void InitializeComponent()
		{
            this.signaturesLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.profileTypeComboBox = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // signaturesLayoutPanel
            // 
            this.signaturesLayoutPanel.AutoScroll = true;
            this.signaturesLayoutPanel.AutoSize = true;
            this.signaturesLayoutPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.signaturesLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.signaturesLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.signaturesLayoutPanel.Location = new System.Drawing.Point(0, 26);
            this.signaturesLayoutPanel.Name = "signaturesLayoutPanel";
            this.signaturesLayoutPanel.Size = new System.Drawing.Size(237, 376);
            this.signaturesLayoutPanel.TabIndex = 10;
            this.signaturesLayoutPanel.WrapContents = false;
            this.signaturesLayoutPanel.ClientSizeChanged += new System.EventHandler(this.signaturesLayoutPanel_ClientSizeChanged);
            // 
            // profileTypeComboBox
            // 
            this.profileTypeComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.profileTypeComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.profileTypeComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profileTypeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.profileTypeComboBox.FormattingEnabled = true;
            this.profileTypeComboBox.Location = new System.Drawing.Point(10, 0);
            this.profileTypeComboBox.Name = "profileTypeComboBox";
            this.profileTypeComboBox.Size = new System.Drawing.Size(217, 21);
            this.profileTypeComboBox.TabIndex = 9;
            this.profileTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.profileTypeComboBox_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.profileTypeComboBox);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(10, 0, 10, 5);
            this.panel1.Size = new System.Drawing.Size(237, 26);
            this.panel1.TabIndex = 0;
            // 
            // SignatureViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(18)))), ((int)(((byte)(18)))), ((int)(((byte)(18)))));
            this.Controls.Add(this.signaturesLayoutPanel);
            this.Controls.Add(this.panel1);
            this.Name = "SignatureViewer";
            this.Size = new System.Drawing.Size(237, 402);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

        private DeviceSignature.Categories _selectedCategory = DeviceSignature.Categories.None;
        /// <summary>
        /// Starting width for views until SetClientWidth measures the panel in the constructor.
        /// </summary>
        private int _sigWidth = 160;
        private float _band = 2.4F;
        private SignatureSelectionHandler _signatureSelectionChanged;
        /// <summary>
        /// Add and remove are synchronized, so handlers attached from different threads are not
        /// lost.
        /// </summary>
        public event SignatureSelectionHandler SignatureSelectionChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this._signatureSelectionChanged += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this._signatureSelectionChanged -= value;
            }
        }
        
        /// <summary>
        /// One SigView per collection signature, reused on every rebuild; it is an empty list
        /// rather than null when the collection has no signatures.
        /// </summary>
        private List<SigView> _signatures;
        private SignatureCollection _sigCollection;
        public SignatureViewer()
		{
            InitializeComponent();
            _sigCollection = SignatureCollection.Instance();
            profileTypeComboBox.Items.Add("All");
            if (_sigCollection.deviceCategories != null)
            {
                for (int i = 0; i < _sigCollection.deviceCategories.Count; i++)
                {
                    profileTypeComboBox.Items.Add(_sigCollection.deviceCategories[i]);
                }
            }
            if (_sigCollection.deviceSigs != null)
            {
                _signatures = new List<SigView>(_sigCollection.deviceSigs.Count);
                for (int i = 0; i < _sigCollection.deviceSigs.Count; i++)
                {
                    SigView s = new SigView(_sigCollection.deviceSigs[i]);
                    s.SigViewSelectionChanged += new SigViewSelectionHandler(OnSigViewChanged);
                    _signatures.Add(s);
                }
            }
            else
            {
                _signatures = new List<SigView>();
            }

            SetClientWidth();
		}


        public float Band
        {
            get
            {
                return _band;
            }
            set
            {
                _band = value;
                // Assigning the category to itself reruns its setter, so the panel is refiltered
                // for the new band.
                this.SelectedCategory = this.SelectedCategory;
            }
        }

        public DeviceSignature.Categories SelectedCategory
        {
            get
            {
                return _selectedCategory;
            }
            set
            {
                // The combo box index is the category value plus one, because "All" sits at index
                // 0. If the box does not show the requested category and the index is in range,
                // selecting it raises SelectedIndexChanged, which calls this setter again with the
                // box in line, and that second pass rebuilds. For example, value 2 with the box at
                // index 0 sets index 3 and returns. Values outside the range skip the sync and
                // rebuild directly.
                if (profileTypeComboBox.SelectedIndex != ((int)value) + 1
                    && (int)value >= -1
                    && ((int)value) + 1 < profileTypeComboBox.Items.Count)
                {
                    //make sure the combobox lines up.
                    profileTypeComboBox.SelectedIndex = ((int)value) + 1;
                    //if the combobox wasn't set to -1, the event should be firing soon.
                    return;
                }
                _selectedCategory = value;

                // Views leave the panel without being disposed and stay in _signatures for later
                // rebuilds.
                signaturesLayoutPanel.Controls.Clear();
                for (int i = 0; i < _signatures.Count; i++)
                {
                    // A view is shown only when its signature's band equals _band exactly and the
                    // category is None or matches.
                    if(_band == _signatures[i].Signature.Band)
                        if (_selectedCategory == DeviceSignature.Categories.None || _signatures[i].category == _selectedCategory)
                        {
                            signaturesLayoutPanel.Controls.Add(_signatures[i]);
                        }
                }
                // Views added back may hold a width from an earlier panel size, so all shown views
                // are set to the current width.
                for (int i = 0; i < signaturesLayoutPanel.Controls.Count; i++)
                {
                    signaturesLayoutPanel.Controls[i].Width = _sigWidth;
                }
            }
        }


        /// <summary>
        /// Pass a SigViewSelectionChanged event to here and it will keep track of states for you
        /// </summary>
        /// <param name="sigView"></param>
        public void OnSigViewChanged(SigView sigView)
        {
            // Clicking a view toggles it and clears every other view, so at most one is selected.
            // A second click on the same view deselects it and raises the event with null.
            for (int i = 0; i < _signatures.Count; i++)
            {
                if (_signatures[i] == sigView)
                {
                    _signatures[i].selected = !_signatures[i].selected;
                    if (this._signatureSelectionChanged != null)
                        if (_signatures[i].selected)
                            _signatureSelectionChanged(sigView.Signature);
                        else
                            _signatureSelectionChanged(null);
                }
                else
                {
                    _signatures[i].selected = false;
                }
            }
        }

        private void signaturesLayoutPanel_ClientSizeChanged(object sender, EventArgs e)
        {
            SetClientWidth();
        }
        private void SetClientWidth()
        {
            // For example, a client width of 237 with margins of 3 on each side gives views 231
            // pixels wide.
            int w = signaturesLayoutPanel.ClientSize.Width - signaturesLayoutPanel.Margin.Left - signaturesLayoutPanel.Margin.Right;

            // Resizing and refreshing happen only when the width actually changes.
            if (w != _sigWidth)
            {

                _sigWidth = w;
                for (int i = 0; i < signaturesLayoutPanel.Controls.Count; i++)
                {
                    signaturesLayoutPanel.Controls[i].Width = _sigWidth;
                }
                signaturesLayoutPanel.Refresh();
            }
        }

        private void profileTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0, "All", becomes -1, and index n becomes category n - 1, reversing the offset
            // the SelectedCategory setter adds.
            this.SelectedCategory = (DeviceSignature.Categories)(profileTypeComboBox.SelectedIndex - 1);
        }

	}





}
