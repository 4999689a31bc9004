/*
 * Declares the controls of a Windows Forms dialog and releases them on disposal. The controls are
 * buttons, a FlowLayoutPanel, several PropertyInfoPanel containers, a ListView, a DateTimePicker,
 * and many Label, PropertyInfoTextBox and InkCheckbox fields. The class is declared partial, so
 * any other part of it shares these fields and the components container. The handlers use the
 * standard (object sender, EventArgs e) event signature, so they can be attached to control events
 * such as Click or TextChanged. Dispose is the only method here with a body: it frees the
 * components container before handing off to Form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PriveNex.Forms
{
	public partial class PropertyInfoForm : Form
	{
		private Button neighborhood;

		private Button site;

		private Button exterior;

		private Button interior;

		private Button ok;

		private Button cancel;

		/// <summary>
		/// A FlowLayoutPanel places its child controls one after another and wraps them when space
		/// runs out, so controls added to it need no fixed Location.
		/// </summary>
		private FlowLayoutPanel flowLayoutPanel;

		private PropertyInfoPanel neighborhoodPanel;

		private Button previousField;

		private Button clearField;

		private Button nextField;

		private ListView listView1;

		private Label label8;

		private PropertyInfoTextBox textBox4;

		private PropertyInfoTextBox textBox3;

		private PropertyInfoTextBox textBox2;

		private PropertyInfoTextBox textBox1;

		private Label label7;

		private Label label6;

		private Label label5;

		private Label label4;

		private PropertyInfoTextBox textBox6;

		private PropertyInfoTextBox textBox5;

		private PropertyInfoPanel sitePanel;

		private PropertyInfoTextBox textBox7;

		private Label label9;

		private PropertyInfoTextBox textBox9;

		private PropertyInfoTextBox textBox10;

		private PropertyInfoTextBox textBox12;

		private Label label10;

		private Label label11;

		private Label label13;

		private InkCheckbox inkCheckbox1;

		private InkCheckbox inkCheckbox2;

		private InkCheckbox inkCheckbox3;

		private InkCheckbox inkCheckbox4;

		private InkCheckbox inkCheckbox5;

		private InkCheckbox inkCheckbox6;

		private InkCheckbox inkCheckbox8;

		private InkCheckbox inkCheckbox7;

		private Label label15;

		private PropertyInfoTextBox textBox13;

		private Label label3;

		private PropertyInfoTextBox textBox14;

		private Label label12;

		private PropertyInfoTextBox textBox15;

		private Label label14;

		private PropertyInfoTextBox textBox11;

		private Label label2;

		private PropertyInfoTextBox textBox8;

		private Label label1;

		private InkCheckbox inkCheckbox13;

		private InkCheckbox inkCheckbox14;

		private Label label18;

		private InkCheckbox inkCheckbox11;

		private InkCheckbox inkCheckbox12;

		private Label label17;

		private InkCheckbox inkCheckbox9;

		private InkCheckbox inkCheckbox10;

		private Label label16;

		private PropertyInfoPanel exteriorPanel;

		private Button exteriorAmenities;

		private Button exteriorOverview;

		private PropertyInfoPanel exteriorOverviewPanel;

		private Label label30;

		private PropertyInfoTextBox textBox27;

		private PropertyInfoTextBox textBox28;

		private Label label31;

		private Label label28;

		private PropertyInfoTextBox textBox25;

		private PropertyInfoTextBox textBox26;

		private Label label29;

		private Label label25;

		private PropertyInfoTextBox textBox22;

		private PropertyInfoTextBox textBox23;

		private PropertyInfoTextBox textBox24;

		private Label label26;

		private Label label27;

		private Label label24;

		private InkCheckbox inkCheckbox15;

		private InkCheckbox inkCheckbox16;

		private InkCheckbox inkCheckbox17;

		private PropertyInfoTextBox textBox16;

		private PropertyInfoTextBox textBox17;

		private Label label19;

		private PropertyInfoTextBox textBox18;

		private PropertyInfoTextBox textBox19;

		private PropertyInfoTextBox textBox20;

		private PropertyInfoTextBox textBox21;

		private Label label20;

		private Label label21;

		private Label label22;

		private Label label23;

		private Button exteriorManufactured;

		private PropertyInfoPanel exteriorAmenitiesPanel;

		private PropertyInfoTextBox textBox29;

		private Label label32;

		private Label label33;

		private PropertyInfoTextBox textBox30;

		private PropertyInfoTextBox textBox34;

		private PropertyInfoTextBox textBox35;

		private Label label37;

		private Label label38;

		private Label label39;

		private PropertyInfoTextBox textBox36;

		private PropertyInfoTextBox textBox37;

		private Label label40;

		private PropertyInfoTextBox textBox38;

		private PropertyInfoTextBox textBox39;

		private PropertyInfoTextBox textBox41;

		private Label label41;

		private Label label42;

		private Label label44;

		private PropertyInfoPanel exteriorManufacturedPanel;

		private Label label34;

		private PropertyInfoTextBox textBox33;

		private PropertyInfoTextBox textBox40;

		private Label label36;

		private Label label43;

		private PropertyInfoTextBox textBox43;

		private Label label46;

		private PropertyInfoTextBox textBox46;

		private Label label49;

		private PropertyInfoTextBox textBox32;

		private Label label35;

		private InkCheckbox inkCheckbox19;

		private InkCheckbox inkCheckbox18;

		private Label label45;

		/// <summary>
		/// A DateTimePicker's Value is always a DateTime and is never null, so reading it needs no
		/// null check.
		/// </summary>
		private DateTimePicker dateTimePicker1;

		private InkCheckbox inkCheckbox22;

		private InkCheckbox inkCheckbox23;

		private Label label48;

		private InkCheckbox inkCheckbox20;

		private InkCheckbox inkCheckbox21;

		private Label label47;

		private PropertyInfoPanel interiorPanel;

		private Button interiorBedrooms;

		private Button interiorBath;

		private Button interiorKitchen;

		private PropertyInfoPanel interiorKitchenPanel;

		private Label label50;

		private PropertyInfoTextBox textBox31;

		private PropertyInfoTextBox textBox42;

		private Label label51;

		private Label label57;

		private InkCheckbox inkCheckbox26;

		private PropertyInfoTextBox textBox50;

		private PropertyInfoTextBox textBox51;

		private Label label58;

		private PropertyInfoTextBox textBox52;

		private PropertyInfoTextBox textBox53;

		private Label label59;

		private PropertyInfoPanel interiorBathPanel;

		private PropertyInfoTextBox textBox58;

		private Label label69;

		private Label label70;

		private PropertyInfoPanel interiorBedroomsPanel;

		private PropertyInfoTextBox textBox61;

		private Label label72;

		private PropertyInfoTextBox textBox62;

		private PropertyInfoTextBox textBox63;

		private PropertyInfoTextBox textBox64;

		private Label label74;

		private Label label75;

		private PropertyInfoTextBox textBox65;

		private PropertyInfoTextBox textBox66;

		private Label label77;

		private PropertyInfoTextBox textBox67;

		private PropertyInfoTextBox textBox68;

		private PropertyInfoTextBox textBox69;

		private Label label80;

		private Button interiorOther;

		private Button interiorHvac;

		private PropertyInfoPanel interiorOtherPanel;

		private Label label96;

		private PropertyInfoTextBox textBox85;

		private PropertyInfoTextBox textBox86;

		private Label label97;

		private Label label98;

		private PropertyInfoTextBox textBox87;

		private PropertyInfoTextBox textBox88;

		private PropertyInfoTextBox textBox89;

		private Label label99;

		private Label label100;

		private PropertyInfoTextBox textBox91;

		private Label label102;

		private PropertyInfoPanel interiorHvacPanel;

		private PropertyInfoTextBox textBox72;

		private PropertyInfoTextBox textBox73;

		private Label label84;

		private Label label85;

		private PropertyInfoTextBox textBox74;

		private PropertyInfoTextBox textBox75;

		private PropertyInfoTextBox textBox76;

		private Label label86;

		private Label label87;

		private InkCheckbox inkCheckbox33;

		private InkCheckbox inkCheckbox34;

		private InkCheckbox inkCheckbox35;

		private PropertyInfoTextBox textBox78;

		private Label label89;

		private InkCheckbox inkCheckbox42;

		private PropertyInfoTextBox textBox49;

		private InkCheckbox inkCheckbox41;

		private PropertyInfoTextBox textBox48;

		private InkCheckbox inkCheckbox40;

		private PropertyInfoTextBox textBox47;

		private InkCheckbox inkCheckbox39;

		private PropertyInfoTextBox textBox45;

		private PropertyInfoTextBox textBox44;

		private Label label52;

		private InkCheckbox inkCheckbox43;

		private PropertyInfoTextBox textBox54;

		private Label label53;

		private PropertyInfoTextBox textBox55;

		private PropertyInfoTextBox textBox96;

		private Label label61;

		private PropertyInfoTextBox textBox60;

		private Label label60;

		private PropertyInfoTextBox textBox59;

		private Label label56;

		private PropertyInfoTextBox textBox57;

		private Label label55;

		private PropertyInfoTextBox textBox56;

		private Label label54;

		private PropertyInfoTextBox textBox101;

		private Label label66;

		private PropertyInfoTextBox textBox102;

		private Label label67;

		private PropertyInfoTextBox textBox103;

		private Label label68;

		private PropertyInfoTextBox textBox104;

		private Label label71;

		private PropertyInfoTextBox textBox105;

		private Label label107;

		private PropertyInfoTextBox textBox106;

		private Label label108;

		private PropertyInfoTextBox textBox107;

		private Label label109;

		private PropertyInfoTextBox textBox108;

		private Label label110;

		private PropertyInfoTextBox textBox100;

		private Label label65;

		private PropertyInfoTextBox textBox99;

		private Label label64;

		private PropertyInfoTextBox textBox98;

		private Label label63;

		private PropertyInfoTextBox textBox97;

		private Label label62;

		private Label label113;

		private PropertyInfoTextBox textBox111;

		private Label label114;

		private PropertyInfoTextBox textBox112;

		private PropertyInfoTextBox textBox109;

		private PropertyInfoTextBox textBox110;

		private Label label73;

		private Label label76;

		private Label label78;

		private Label label79;

		private Label label111;

		private Label label112;

		private Label label81;

		private InkCheckbox inkCheckbox28;

		private InkCheckbox inkCheckbox29;

		private InkCheckbox inkCheckbox24;

		private InkCheckbox inkCheckbox25;

		private InkCheckbox inkCheckbox27;

		private PropertyInfoTextBox textBox71;

		private Label label83;

		private Label label88;

		private PropertyInfoTextBox textBox77;

		private PropertyInfoTextBox textBox79;

		private Label label90;

		private Label label91;

		private PropertyInfoTextBox textBox80;

		private PropertyInfoTextBox textBox81;

		private PropertyInfoTextBox textBox82;

		private Label label92;

		private Label label93;

		private PropertyInfoTextBox textBox70;

		private Label label82;

		/// <summary>
		/// Holds components that must be disposed together with the form. It may stay null, and
		/// Dispose checks for that before using it.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Matches the EventHandler delegate, so it can subscribe to a button's Click event; sender
		/// is the control that raised the event.
		/// </summary>
		private void neighborhood_Click(object sender, EventArgs e)
		{
		}

		private void site_Click(object sender, EventArgs e)
		{
		}

		private void exterior_Click(object sender, EventArgs e)
		{
		}

		private void interior_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The parameter has the same name as the neighborhoodPanel field, so inside this method
		/// the bare name means the parameter, and the field has to be reached as
		/// this.neighborhoodPanel.
		/// </summary>
		private void HidePanels(Panel neighborhoodPanel)
		{
		}

		/// <summary>
		/// A Click handler for a dialog button is a separate matter from the button's DialogResult
		/// property; setting DialogResult on the button closes a modal form without any handler
		/// code.
		/// </summary>
		private void ok_Click(object sender, EventArgs e)
		{
		}

		private void cancel_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Like the other Click handlers here, it takes the standard EventHandler signature, so one
		/// method could serve several buttons by checking sender.
		/// </summary>
		private void exteriorOverview_Click(object sender, EventArgs e)
		{
		}

		private void exteriorAmenities_Click(object sender, EventArgs e)
		{
		}

		private void exteriorManufactured_Click(object sender, EventArgs e)
		{
		}

		private void interiorKitchen_Click(object sender, EventArgs e)
		{
		}

		private void interiorBath_Click(object sender, EventArgs e)
		{
		}

		private void interiorBedrooms_Click(object sender, EventArgs e)
		{
		}

		private void interiorHvac_Click(object sender, EventArgs e)
		{
		}

		private void interiorOther_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// TextChanged fires after each change to the Text property, including changes made in
		/// code, so anything this handler does also runs when the text box is filled
		/// programmatically.
		/// </summary>
		private void textBox2_TextChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// With disposing true, the call comes from Dispose() or Close, and managed objects may be
		/// released. With false, the call comes from the finalizer, where managed objects may
		/// already be gone, so only the base class's own cleanup may run.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Both checks are needed: components may never have been created, and during
			// finalization (disposing false) the container must not be touched.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// Must run in both cases and come last, so Form can dispose its child controls and
			// release its window handle after the components above are gone.
			base.Dispose(disposing);
		}
	}
}
