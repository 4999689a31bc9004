using System;
using System.Diagnostics;
using System.ServiceModel;
using System.Windows.Forms;

namespace PriveNex
{
	public static class Errors
	{
		/// <summary>
		/// Display a message to the user that there was an unexpected error and share technical details.
		/// </summary>
		/// <param name="e">The exception thrown as a result of this error.</param>
		/// <param name="message">A detailed error message describing how the error arose.</param>
		public static void UnexpectedError(Exception e, String message)
		{
			// The full exception text, including its stack trace, goes into the message shown to
			// the user.
			String messageDetails = "Unexpected Error: " + message + Environment.NewLine + Environment.NewLine + e.ToString();
			Debug.WriteLine(messageDetails);
			ShowError(null, messageDetails);
		}

		/// <summary>
		/// Show an error dialog box to the user.
		/// </summary>
		/// <param name="owner">Specify the "parent" of this dialog, which will block input on that form.</param>
		/// <param name="message">The message to show.</param>
		public static void ShowError(IWin32Window owner, String message)
		{
			// The error is always logged, but the dialog appears only in an interactive session.
			// Unlike ShowError, ShowWarning logs nothing.
			RSLogging.Log("Error: " + message);
			if (Environment.UserInteractive)
				MessageBox.Show(owner, message, "PriveNex Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Show a warning dialog box to the user.
		/// </summary>
		/// <param name="owner">Specify the "parent" of this dialog, which will block input on that form.</param>
		/// <param name="message">The message to show.</param>
		public static void ShowWarning(IWin32Window owner, String message)
		{
			if (Environment.UserInteractive)
				MessageBox.Show(owner, message, "PriveNex Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
}
