/*
 * A ListView whose native window is created with one extra extended style bit set.
 */
using System.Windows.Forms;

namespace PriveNex
{
	internal class ListViewNoFlicker : ListView 
  {

    protected override CreateParams CreateParams {
      get {
        CreateParams cp = base.CreateParams;
        cp.ExStyle |= 0x02000000;
        return cp;
      }
    }
	}
}
