/*
 * Dispatch-only COM callback interface, so COM clients can receive one string callback through
 * dispatch ID 800.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace EmbeddedPriveNex
{

    [ComVisible(true), Guid("4CF6672D-DB67-428B-8A85-BCF886A9912C"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IEmbeddedShetchEvents {
        [DispId(800)]
            void TestPriveNexCallBack(string index);
    }
}
