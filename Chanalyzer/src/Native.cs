/*
 * Win32 interop declarations: a struct laid out like COPYDATASTRUCT for use with WM_COPYDATA, the
 * ShowWindow command values, and user32 entry points to show a window asynchronously, register a
 * named message and send a message whose lParam is a CopyDataStruct.
 */
using System;
using System.Runtime.InteropServices;

namespace Chanalyzer
{
    public struct CopyDataStruct
    {
        public IntPtr dwData;
        /// <summary>
        /// Byte count of the buffer that lpData points to.
        /// </summary>
        public int cbData;
        public IntPtr lpData;
    }

    public enum Messages
    {
        WM_COPYDATA = 0x004A
    }

    public enum ShowWindowConstants
    {
        SW_HIDE = 0,
        SW_SHOWNORMAL = 1,
        SW_NORMAL = 1,
        SW_SHOWMINIMIZED = 2,
        SW_SHOWMAXIMIZED = 3,
        SW_MAXIMIZE = 3,
        SW_SHOWNOACTIVATE = 4,
        SW_SHOW = 5,
        SW_MINIMIZE = 6,
        SW_SHOWMINNOACTIVE = 7,
        SW_SHOWNA = 8,
        SW_RESTORE = 9,
        SW_SHOWDEFAULT = 10,
        SW_FORCEMINIMIZE = 11,
        SW_MAX = 12
    }

    public static class Native
    {
        [DllImport("user32.dll", EntryPoint = "ShowWindowAsync")]
        public static extern int ShowWindowAsync(IntPtr hWnd, int swCommand);

        /// <summary>
        /// The same string yields the same message id in every process; zero means failure, with
        /// the error code kept by SetLastError.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessage", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern uint RegisterWindowMessage(string lpString);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, ref CopyDataStruct lparam);
    }
}
