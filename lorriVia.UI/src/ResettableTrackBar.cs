using System;
using System.Windows.Forms;

namespace lorriVia.UI
{
	/// <summary>
	/// Track bar that snaps back to DefaultValue when it is double-clicked.
	/// </summary>
	public class ResettableTrackBar : System.Windows.Forms.TrackBar
	{
		private int _iDefaultValue = 0;


		public ResettableTrackBar() : base()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			
		}

		public int DefaultValue {
			get {
				return _iDefaultValue;
			}
			set {
				_iDefaultValue = value;
			}
		}

		
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp(e);
			
			long lThisMS = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

			// Two mouse-ups within the double-click time reset the value; clearing the stamp stops
			// a third quick click from counting as another double-click.
			if (lThisMS - _lastClickMS < SystemInformation.DoubleClickTime) {			
				// reset
				Value = _iDefaultValue;
				_lastClickMS = 0;

			} else
				_lastClickMS = lThisMS;
				
		}
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// Dragging with a button held clears the stamp, so a drag that ends near a click does
			// not count as a double-click.
			if (e.Button != MouseButtons.None) {
				_lastClickMS = 0;
			}
		}
		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)	{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion

		private System.ComponentModel.IContainer components = null;

		private long _lastClickMS;
	}
}
