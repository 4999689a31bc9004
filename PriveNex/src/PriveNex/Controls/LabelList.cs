/*
 * Lists the labels of a PriveNex.LabelList by text in a sorted, single-select view, and starts
 * dragging the selected label onto the assigned SketchPad when an item is double-clicked or
 * dragged. SetList only stores the source, and Reload rebuilds the items from it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PriveNex.Controls
{
    public class LabelList : System.Windows.Forms.ListView
    {
        private SketchPad sketchPad;
        private PriveNex.LabelList list = null;

        public LabelList()
        {
            base.MultiSelect  = false;
            this.AutoArrange = true;
            // The ascending sort orders items by their Text, which LabelItem copies from each
            // label.
            this.Sorting = SortOrder.Ascending;
            this.View = View.List;
            this.Font = new System.Drawing.Font("Tahoma", 9.0f);
            // The list field is still null here, so this Reload only clears the items. Calling
            // SetList and then Reload fills the view.
            if (!ApplicationSettings.InDesignMode())
                this.Reload();
        }

        public void SetList(PriveNex.LabelList list)
        {
            this.list = list;
        }

        public void Reload()
        {
            this.Items.Clear();
            if (this.list != null)  
            {
                foreach (Label label in this.list)
                {
                    this.Items.Add(new LabelItem(label));
                }
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            this.CreateDragableLabel(true, false);
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            this.CreateDragableLabel(false, false);
        }

        public SketchPad SketchPad
        {
            get
            {
                return this.sketchPad;
            }
            set
            {
                this.sketchPad = value;
            }
        }

        /// <summary>
        /// Reads the first selected item, so an item must be selected. Both handlers pass false for
        /// stampMode.
        /// </summary>
        private void CreateDragableLabel(bool fromClick, bool stampMode)
        {
            LabelItem item = (LabelItem)this.SelectedItems[0];
            DraggingLabelScreen.BeginDraggingLabel(item.Label, this.SketchPad, stampMode);
        }

        /// <summary>
        /// Keeps its label so that the drag is handed the label itself rather than only its text.
        /// </summary>
        private class LabelItem : ListViewItem
        {
            public Label Label;

            public LabelItem(Label label)
            {
                this.Label = label;
                this.Text = label.Text;
            }
        }
    }
}
