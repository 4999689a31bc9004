/*
 * A TextWriter that appends each string or character written to it to the end of a given text box.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PriveNex.ImmediateWindow {
	internal sealed class TextboxWriter : TextWriter {
		TextBox _textBox;

		internal TextboxWriter(TextBox textBox) { _textBox = textBox; }

		public override Encoding Encoding => Encoding.Default;

		public override void Write(string value) {
			// Each line feed is turned into the writer's NewLine, so the text box shows line
			// breaks.
			_textBox.AppendText(value.Replace("\n", NewLine));
		}

		public override void Write(char value) {
			Write(value.ToString());
		}

		public override void WriteLine() {
			_textBox.AppendText(NewLine);
		}

		public override void WriteLine(string value) {
			Write(value);
			_textBox.AppendText(NewLine);
		}
	}
}
