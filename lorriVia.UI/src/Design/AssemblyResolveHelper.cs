/*
 * Registers a handler on the current AppDomain's AssemblyResolve event. On a failed load, the
 * handler returns an already loaded assembly whose full name matches exactly, or shows a message
 * box and returns null.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace lorriVia.UI.Design
{
	public static class AssemblyResolveHelper
	{
		private static Assembly AssemblyResolve_EventHandler(object sender, System.ResolveEventArgs e)
		{		
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			foreach (Assembly a in assemblies) {
				if (a.FullName == e.Name) {
					return a;
				}
			}
			MessageBox.Show(@"Requested assembly """ + e.Name + @""" not found!");
			return null;
		}

		public static void Initialize()
		{
			AppDomain.CurrentDomain.AssemblyResolve += new System.ResolveEventHandler(AssemblyResolve_EventHandler);
		}
	}
}
