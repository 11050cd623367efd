/*
 * Tests colour conversion, the picker's tuple handling and hit areas, and the drop-down editor;
 * paints and clicks reach protected handlers through TestEditorContext.Invoke, whose drop-down
 * callback plays the user.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using lorriVia.UI.Design;
using Xunit;

namespace lorriVia.UI.Tests
{
	public class ColorTests
	{
		/// <summary>
		/// Compares element by element to three decimal places, so 0.506 matches 1 - 38/77 =
		/// 0.5065.
		/// </summary>
		static void AssertTuple(float[] expected, float[] actual)
		{
			Assert.Equal(expected.Length, actual.Length);
			for (int i = 0; i < expected.Length; i++) {
				Assert.Equal(expected[i], actual[i], 3);
			}
		}

		/// <summary>
		/// Hosts the picker in a form, as the drop-down does, and paints it once.
		/// </summary>
		static void Paint(ColorPicker picker)
		{
			if (picker.Parent == null) {
				new Form().Controls.Add(picker);
			}
			using (Bitmap bitmap = new Bitmap(picker.Width, picker.Height))
			using (Graphics graphics = Graphics.FromImage(bitmap)) {
				TestEditorContext.Invoke(picker, "OnPaint", new PaintEventArgs(graphics, picker.ClientRectangle));
			}
		}

		static void Click(ColorPicker picker, int x, int y)
		{
			TestEditorContext.Invoke(picker, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
		}

		[Fact]
		public void ColorHSB_RoundTripsEachSector()
		{
			float[][] colors = {
				new float[] { 0.9f, 0.5f, 0.25f, 1f },
				new float[] { 0.2f, 0.8f, 0.4f, 0.5f },
				new float[] { 0.3f, 0.1f, 0.9f, 1f },
			};
			foreach (float[] c in colors) {
				// Alpha is the tuple's last element but the first FromArgb argument.
				AssertTuple(c, ColorHSB.FromArgb(c[3], c[0], c[1], c[2]).ToArgbTuple());
			}
			// Black is expected to have zero saturation.
			Assert.Equal(0f, ColorHSB.FromArgb(0f, 0f, 0f).Saturation);
		}

		[Fact]
		public void ColorHSB_NegativeRedSectorHueRoundTrips()
		{
			// Red 1 and blue 0.5 lie between magenta and red, where the hue comes out as -30
			// rather than 330.
			ColorHSB hsb = ColorHSB.FromArgb(1f, 0f, 0.5f);
			Assert.Equal(-30f, hsb.Hue, 3);
			AssertTuple(new float[] { 1f, 0f, 0.5f, 1f }, hsb.ToArgbTuple());
			// Built from 330 degrees the same colour results, so -30 and 330 are one hue.
			AssertTuple(hsb.ToArgbTuple(), ColorHSB.FromHSB(330f, hsb.Saturation, hsb.Brightness).ToArgbTuple());
		}

		[Fact]
		public void ColorPicker_ColorTupleRoundTrips()
		{
			ColorPicker picker = new ColorPicker();
			picker.ColorTuple = new float[] { 0.2f, 0.8f, 0.4f, 0.5f };
			AssertTuple(new float[] { 0.2f, 0.8f, 0.4f, 0.5f }, picker.ColorTuple);
			// A three-element tuple reads back with alpha 1.
			picker.ColorTuple = new float[] { 0.2f, 0.8f, 0.4f };
			AssertTuple(new float[] { 0.2f, 0.8f, 0.4f, 1f }, picker.ColorTuple);
		}

		[Fact]
		public void ColorPicker_TupleToColorScalesOverbrightAndClampsAlpha()
		{
			// Channels above 1 are scaled down by the largest, 2, giving 1, 0.5, 0.25; 127.5 and
			// 63.75 come out as 127 and 63.
			Assert.Equal(Color.FromArgb(255, 255, 127, 63), ColorPicker.TupleToColor(new float[] { 2f, 1f, 0.5f }));
			// Alpha is clamped, not scaled: 2 gives 255 and -1 gives 0.
			Assert.Equal(255, ColorPicker.TupleToColor(new float[] { 0f, 0f, 0f, 2f }).A);
			Assert.Equal(0, ColorPicker.TupleToColor(new float[] { 0f, 0f, 0f, -1f }).A);
		}

		[Fact]
		public void ColorPicker_ClicksPickFromWheelBrightnessAndAlpha()
		{
			// 200x160 with padding 3: wheel 154x154 at (3, 3), brightness bar at x 160..177 in two
			// halves of 77, alpha bar at x 180..197.
			ColorPicker picker = new ColorPicker();
			picker.ColorTuple = new float[] { 1f, 1f, 1f, 1f };
			Paint(picker);
			// The wheel centre is (80, 80); 38 px right of it on a radius of 77 gives red hue at
			// saturation 38/77, so green and blue fall to 1 - 38/77.
			Click(picker, 118, 80);
			AssertTuple(new float[] { 1f, 0.506f, 0.506f, 1f }, picker.ColorTuple);
			// y 118 is 38 px into the lower half below the midline at 80, dimming red to 1 -
			// 38/77.
			Click(picker, 168, 118);
			Assert.Equal(1f - 38f / 77f, picker.ColorTuple[0], 3);
			// y 80 is the middle of the 154 px alpha bar, giving 0.5.
			Click(picker, 188, 80);
			Assert.Equal(0.5f, picker.ColorTuple[3], 3);

			// Taller than wide: the bars lie under the wheel, alpha at y 180..197.
			picker = new ColorPicker();
			picker.Size = new Size(160, 200);
			Paint(picker);
			Click(picker, 80, 188);
			Assert.Equal(0.5f, picker.ColorTuple[3], 3);
		}

		[Fact]
		public void ColorPickerEditor_PicksLiveAndReturnsPickedColor()
		{
			Sample sample = new Sample();
			float[] original = sample.Tint;
			TestEditorContext context = new TestEditorContext(sample, "Tint", control => {
				ColorPicker picker = (ColorPicker)control;
				AssertTuple(original, picker.ColorTuple);
				Paint(picker);
				Click(picker, 118, 80);
				// The click has already reached sample.Tint through the live update.
				AssertTuple(picker.ColorTuple, sample.Tint);
			});
			object result = new ColorPickerEditor().EditValue(context, context, original);
			AssertTuple(new float[] { 1f, 0.506f, 0.506f, 1f }, (float[])result);
		}

		[Fact]
		public void ColorPickerEditor_EscapeRestoresOriginal()
		{
			Sample sample = new Sample();
			float[] original = sample.Tint;
			TestEditorContext context = new TestEditorContext(sample, "Tint", control => {
				Paint((ColorPicker)control);
				Click((ColorPicker)control, 118, 80);
				TestEditorContext.PressEscape(control);
			});
			// Escape yields the very same array instance and writes it back to the sample.
			Assert.Same(original, new ColorPickerEditor().EditValue(context, context, original));
			Assert.Same(original, sample.Tint);
		}

		[Fact]
		public void ColorPickerEditor_LeavesOtherValuesUntouched()
		{
			TestEditorContext context = new TestEditorContext(new Sample(), "Tint", control => { });
			// A non-float value returns as is, without opening a drop-down.
			Assert.Equal("red", new ColorPickerEditor().EditValue(context, context, "red"));
			Assert.Equal(0, context.DropDownCount);
		}
	}
}
