/*
 * Once the control is created, fills the combo box with the Name of every type in this assembly
 * that derives from UOM, creating one instance of each through its parameterless constructor.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using PriveNex.UOMs;


namespace PriveNex.Controls
{
	[ToolboxItem(false)]
	public class UOMPicker : ComboBox
	{
		protected override void OnCreateControl()
		{
			base.OnCreateControl ();

			foreach (Type t in Assembly.GetExecutingAssembly().GetTypes())
			{
				if (t.IsSubclassOf(typeof(UOM)))
				{
					UOM uom = (UOM)Activator.CreateInstance(t);
					this.Items.Add(uom.Name);
				}
			}
		}
	}
}
