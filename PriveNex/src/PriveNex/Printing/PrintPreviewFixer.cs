/*
 * Fills in an empty output port in the DEVNAMES block of a PrinterSettings through Win32 calls.
 * GetPortForPrinter opens the printer, reads its PRINTER_INFO_5 record and returns the port
 * string, or null when the printer cannot be opened. FixPrinterSettings copies the settings'
 * DEVNAMES block and, only if its output string is empty, builds a new block with the port name
 * spliced in. It then hands that block back through SetHdevnames.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

namespace PriveNex.Printing
{
    public class PrintPreviewFixer
    {
        [DllImport("kernel32.dll",EntryPoint="GlobalLock")]
        private static extern IntPtr GlobalLock(IntPtr hMem);

        [DllImport("kernel32.dll",EntryPoint="GlobalUnlock")]
        private static extern bool GlobalUnlock(IntPtr hMem);

        [DllImport("kernel32.dll",EntryPoint="GlobalSize")]
        private static extern UIntPtr GlobalSize(IntPtr hMem);

        [DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter, IntPtr pd);

        [DllImport("winspool.Drv", EntryPoint = "GetPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool GetPrinter(IntPtr hPrinter, int dwLevel, IntPtr pData, int dwBufSize, out int dwReturned);
        [DllImport("winspool.drv", EntryPoint = "ClosePrinter")]
        private static extern bool ClosePrinter(IntPtr hMem);

        /// <summary>
        /// Gets the port name of the given printer.
        /// </summary>
        private static string GetPortForPrinter(String szPrinterName)
        {
            IntPtr hPrinter;
            // Obtain a handle to the printer
            if (OpenPrinter(szPrinterName, out hPrinter, IntPtr.Zero))
            {
                // Allocate a buffer of the correct size.
                int dwNeeded = 0;
                // The first call passes no buffer and only reports how many bytes level 5 needs;
                // the second call fills a buffer of that size.
                GetPrinter(hPrinter, 5, IntPtr.Zero, 0, out dwNeeded);
                IntPtr hPrinterInfo = Marshal.AllocHGlobal(dwNeeded);

                // Call GetPrinter
                GetPrinter(hPrinter, 5, hPrinterInfo, dwNeeded, out dwNeeded);
                ClosePrinter(hPrinter);

                // The port name is the second member of the
                // PRINTER_INFO_5 structure, so add the size of
                // one pointer to the location of the start of the 
                // structure to retrieve it
                String returnString = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(hPrinterInfo, IntPtr.Size));
                // The string has already been copied to managed memory, so the unmanaged buffer
                // can be freed.
                Marshal.FreeHGlobal(hPrinterInfo);
                return returnString;
            }
            else
                return null;
        }

        public static void FixPrinterSettings(PrinterSettings ps)
        {
            String szPortName = PrintPreviewFixer.GetPortForPrinter(ps.PrinterName);
            // Nothing is changed when the printer cannot be opened.
            if (szPortName != null)
            {
                // Get handle to the global memory
                IntPtr hDevnames = ps.GetHdevnames();

                UIntPtr size = GlobalSize(hDevnames);

                // Get memory pointer to the global memory
                IntPtr lpDevnamesIn = GlobalLock(hDevnames);

                int szSize = Convert.ToInt32(size.ToUInt32());

                // Reading the DEVNAMES structure
                Int16[] devnames2 = new Int16[4];
                // DEVNAMES begins with four 16-bit words; the third, at index 2, is the offset of
                // the output port string.
                Marshal.Copy(lpDevnamesIn, devnames2, 0, 4);

                byte[] devnames = new byte[szSize];

                Marshal.Copy(lpDevnamesIn, devnames, 0, szSize);

                // A zero byte at that offset means the port string is empty, which is the only
                // case that gets changed.
                if (devnames[devnames2[2]] == 0)
                {
                    // The new block grows by one byte per port character, and the old empty
                    // string's terminator ends up after the inserted text. Example: offset 40 and
                    // port "LPT1:" copy bytes 0 to 39, write the port at 40 to 44, then copy the
                    // old bytes from 40 onward.
                    int lenMem = szSize + szPortName.Length;

                    IntPtr hMem = Marshal.AllocHGlobal(lenMem);
                    byte[] gMem = new byte[lenMem];

                    int i;
                    for (i = 0; i < devnames2[2]; i ++) gMem[i] = devnames[i];
                    int j = i;
                    // Convert.ToByte throws OverflowException for any character above 255.
                    for (int k = 0; k < szPortName.Length; i++, k++) gMem[i] = Convert.ToByte(szPortName[k]);
                    for (; i < lenMem; i ++, j ++) gMem[i] = devnames[j];
                    Marshal.Copy(gMem, 0, hMem, lenMem);

                    // The fourth header word is raised by the port length, and the four words are
                    // then written over the start of the new block.
                    devnames2[3] += Convert.ToInt16(szPortName.Length);
                    Marshal.Copy(devnames2, 0, hMem, 4);
                    ps.SetHdevnames(hMem);
                }
                GlobalUnlock(hDevnames);
            }
        }

    }
}
