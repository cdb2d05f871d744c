using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalraNix
{
	/// <summary>
	/// Shows forms modally over their parent the way the device does: every form fills the
	/// screen's working area, and a form without a minimize box is confirmed through its title bar
	/// "ok", so closing it through its close box counts as OK.
	/// </summary>
	public class Dialogs
	{
		public static DialogResult ShowDialog(Form dialog, Form parent)
		{
			dialog.StartPosition = FormStartPosition.Manual;
			dialog.Bounds = Screen.PrimaryScreen.WorkingArea;

			if (!dialog.MinimizeBox)
			{
				dialog.Closing += new CancelEventHandler(OkDialog_Closing);
			}

			DialogResult result = dialog.ShowDialog(parent);

			// The caller may still read the dialog's values, so it is disposed once the caller's
			// handler has finished.
			if (parent != null && parent.IsHandleCreated && !parent.IsDisposed)
			{
				parent.BeginInvoke(new MethodInvoker(dialog.Dispose));
			}

			return result;
		}

		private static void OkDialog_Closing(object sender, CancelEventArgs e)
		{
			Form dialog = (Form) sender;
			if (!e.Cancel && (dialog.DialogResult == DialogResult.Cancel || dialog.DialogResult == DialogResult.None))
			{
				dialog.DialogResult = DialogResult.OK;
			}
		}
	}
}
