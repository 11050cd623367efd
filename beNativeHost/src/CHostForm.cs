/*
 * Builds a form with a closing handler; HostFormTests shows that closing then hides it instead of
 * disposing it.
 */
using System.Windows.Forms;

namespace beNativeHost
{
	public static class CHostForm
	{
		public static Form Create()
		{
			Form hostForm = new Form();
			hostForm.FormClosing += new FormClosingEventHandler(new CHideHostFormThunk().hostForm_Closing);
			return hostForm;
		}
	}
}
