/*
 * Hides a form when it is asked to close, instead of closing it.
 */
using System.Windows.Forms;

namespace beNativeHost
{
	class CHideHostFormThunk
	{
		public void hostForm_Closing(object sender, FormClosingEventArgs e)
		{
			((Control)sender).Hide();
			// Cancelling stops the close, so the form is only hidden.
			e.Cancel = true;
		}
	}
}
