using System;
using System.Windows.Forms;

using beNativeHost;
using lorriVia.UI.Design;

namespace HostExample
{
	/// <summary>
	/// Does the native host program's part: a main window whose button shows a host form with a
	/// PropertyGrid editing float tuples.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			AssemblyResolveHelper.Initialize();

			PropertyGrid propertyGrid = new PropertyGrid();
			propertyGrid.Dock = DockStyle.Fill;
			propertyGrid.SelectedObject = new CSample();
			Form hostForm = CHostForm.Create();
			hostForm.Text = "Host form";
			hostForm.Controls.Add(propertyGrid);

			Button showButton = new Button();
			showButton.Text = "Show host form";
			showButton.AutoSize = true;
			showButton.Click += delegate { hostForm.Show(); };
			Form mainForm = new Form();
			mainForm.Text = "Host example";
			mainForm.Controls.Add(showButton);

			Application.Run(mainForm);
		}
	}
}
