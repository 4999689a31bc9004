/*
 * A Windows Forms window whose message label is public, so other code can set it.
 */
using System.Windows.Forms;

namespace Chanalyzer
{
	public class FirstRunForm : Form
	{
		private System.ComponentModel.IContainer components;

		public Label messageLabel;
	}
}
