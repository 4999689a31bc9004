/*
 * A multiline text box that shows Console output and Debug trace output while it exists, and puts
 * Console output back on standard output when disposed.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using System;

namespace PriveNex.ImmediateWindow {
	internal sealed class Console : TextBox {
		private TextWriterTraceListener debug;

		public Console() {
			this.Multiline = true;
			System.Console.SetOut(new TextboxWriter(this));
			debug = new TextWriterTraceListener(new TextboxWriter(this));
			Debug.Listeners.Add(debug);
		}

		protected override void Dispose(bool disposing) {
			Debug.Listeners.Remove(debug);
			// Console output goes to a fresh writer over standard output, not to the writer that
			// was set before.
			System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()));
			base.Dispose(disposing);
		}
	}
}
