using System;
using System.Windows.Forms;

namespace PriveNex
{
    /// <summary>
    /// Menu item hosting a CheckBox that keeps the drop-down open when clicked and acts like a
    /// radio group within its parent menu.
    /// </summary>
    public class ToolStripNonClosingCheckBoxItem : ToolStripControlHost 
    {
        private ToolStripMenuItem parentMenu = null;


        public ToolStripNonClosingCheckBoxItem()
            : base(new CheckBox())
        {
            // Call the base constructor passing in a CheckBox instance.
            Control.Text = "ToolStripNonClosingCheckBoxItem";
            this.BackColor = System.Drawing.Color.Transparent;
        }



        /// <summary>
        /// Returning false keeps the menu open so several options can be toggled in one visit.
        /// </summary>
        protected override bool DismissWhenClicked
        {
            get
            {
                return false;
            }
        }

        // Expose the CheckBox control's checked state
        public bool Checked
        {
            get
            {
                return (Control as CheckBox).Checked;
            }
            set
            {
                (Control as CheckBox).Checked = value;
            }
        }

        /// <summary>
        /// Must be set for sibling unchecking to work; with it null, checking an item leaves others
        /// checked.
        /// </summary>
        public ToolStripMenuItem ParentMenu
        {
            set { parentMenu = value; }
        }



        /// <summary>
        /// Walks nested submenus too, so items in sub-drop-downs of the parent are unchecked as
        /// well. Only items already checked are written, which limits extra CheckedChanged events.
        /// </summary>
        public void UnCheckAllSiblings(ToolStripMenuItem parent)
        {
            if (parent != null)
            {

                foreach (Object o in parent.DropDownItems)
                {
                    if (o == this)
                    {
                        continue;
                    }
                    else if (o is ToolStripNonClosingCheckBoxItem)
                    {
                        if ((o as ToolStripNonClosingCheckBoxItem).Checked) (o as ToolStripNonClosingCheckBoxItem).Checked = false;
                    }
                    else if (o is ToolStripMenuItem)
                    {
                        UnCheckAllSiblings(o as ToolStripMenuItem);
                    }
                }
            }
        }

        protected override void OnSubscribeControlEvents(Control c)
        {
            // Call the base so the base events are connected.
            base.OnSubscribeControlEvents(c);


            CheckBox tb = (CheckBox)c;

            tb.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
        }

        /// <summary>
        /// Unchecking siblings raises their own CheckedChanged, but since they become unchecked
        /// they do not recurse further. CheckChanged fires on both checking and unchecking.
        /// </summary>
        void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            //uncheck all the other options that are under the same parent
            if ((sender as CheckBox).Checked)
            {
                UnCheckAllSiblings(parentMenu);
            }
            if(CheckChanged!=null)CheckChanged(this,null);
        }
        public event EventHandler CheckChanged;

        protected override void OnUnsubscribeControlEvents(Control c)
        {
            // Call the base method so the basic events are unsubscribed.
            base.OnUnsubscribeControlEvents(c);

            // Cast the control to a CheckBox control.
            CheckBox tb = (CheckBox)c;

            // Remove the event.
            tb.CheckedChanged -= new EventHandler(checkBox_CheckedChanged);
        }
    }

}
