using System.Linq;
using System.Windows.Forms;
using PriveNex.Tools;
using Xunit;

namespace PriveNex.Tests
{
    [Collection("Settings")]
    public class ResourceTests
    {
        private class RightClickPad : TestPad
        {
            public void RightClick(int x, int y)
            {
                Move(x, y);
                OnMouseUp(new MouseEventArgs(MouseButtons.Right, 1, x, y, 0));
            }
        }

        [Fact]
        public void RightClickMenuAndDialogsShowTheirImages()
        {
            RightClickPad pad = new RightClickPad();
            SketchTests.Room(pad.Document, 70, 70, 140, 140);
            SketchTests.Room(pad.Document, 280, 70, 140, 140);
            pad.Drag(20, 20, 500, 260);
            ContextMenuStrip menu = null;
            pad.Document.ContextMenu += e => menu = e.ContextMenu;

            pad.RightClick(200, 320);
            using (menu)
            {
                ToolStripMenuItem[] items = menu.Items.OfType<ToolStripMenuItem>().ToArray();
                Assert.Equal(new[] { "2 Object Selected", "Sketch Information", "Advanced Options" }, items.Select(i => i.Text).ToArray());
                Assert.All(items.Skip(1).Concat(items[0].DropDownItems.OfType<ToolStripMenuItem>()), i => Assert.NotNull(i.Image));
            }

            // The dialogs read their icons from their own resources as they are built.
            new SaveAsForm(pad.Document, false).Dispose();
            new ProgressBarDialogWindow(pad, "Saving").Dispose();
        }
    }
}
