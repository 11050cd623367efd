/*
 * Checks that a form from CHostForm.Create is hidden, not disposed, when closed, so it can be
 * shown again.
 */
using System.Windows.Forms;

using beNativeHost;
using Xunit;

namespace lorriVia.UI.Tests
{
	public class HostFormTests
	{
		[Fact]
		public void ClosedHostFormHidesAndShowsAgain()
		{
			Form hostForm = CHostForm.Create();
			hostForm.Show();
			hostForm.Close();
			Assert.False(hostForm.Visible);
			Assert.False(hostForm.IsDisposed);
			hostForm.Show();
			Assert.True(hostForm.Visible);
			hostForm.Dispose();
		}
	}
}
