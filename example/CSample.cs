/*
 * Exposes two float arrays to a PropertyGrid, each with a text converter and a drop-down editor
 * chosen by attributes; each setter stores the new array and logs it.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;

using lorriVia;
using lorriVia.UI.Design;

namespace HostExample
{
	/// <summary>
	/// The object the host form edits; every set, live ones while dragging too, prints a line.
	/// </summary>
	public class CSample : IInteractiveComponent
	{
		[Color]
		[TypeConverter(typeof(TupleArrayConverter<float>))]
		[Editor(typeof(ColorPickerEditor), typeof(UITypeEditor))]
		public float[] Tint
		{
			get { return _tint; }
			set { _tint = value; Print("Tint", value); }
		}

		/// <summary>
		/// Range 0 to 1 in steps of 0.1, which the slider editor turns into TrackBar positions 0
		/// through 10.
		/// </summary>
		[ValueRange(0f, 1f, 0.1f)]
		[TypeConverter(typeof(TupleArrayConverter<float>))]
		[Editor(typeof(MultiSliderEditor), typeof(UITypeEditor))]
		public float[] Offset
		{
			get { return _offset; }
			set { _offset = value; Print("Offset", value); }
		}

		private static void Print(string strName, float[] values)
		{
			string[] valueStrings = new string[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				// Invariant culture with a forced separator, so the default Tint logs as Tint =
				// 1., 0.5, 0., 1.
				valueStrings[i] = FormatHelper.ToStringForcePoint(CultureInfo.InvariantCulture, values[i]);
			}
			Console.WriteLine(strName + " = " + String.Join(", ", valueStrings));
		}

		private float[] _tint = new float[] { 1f, 0.5f, 0f, 1f };
		private float[] _offset = new float[] { 0.2f, 0.5f, 0.9f };
	}
}
