using System;
using System.Windows.Forms;

using lorriVia.UI.Design;
using Xunit;

namespace lorriVia.UI.Tests
{
	public class MultiSliderTests
	{
		static MultiSlider CreateSlider(Array values)
		{
			// Set up as MultiSliderEditor does.
			MultiSlider multiSlider = new MultiSlider();
			multiSlider.Minimum = 0f;
			multiSlider.Maximum = 1f;
			multiSlider.Step = 0.1f;
			multiSlider.TupleArray = values;
			return multiSlider;
		}

		static int CountVisible(MultiSlider multiSlider)
		{
			int n = 0;
			foreach (Control slider in multiSlider.Controls) {
				if (slider.Visible)
					n++;
			}
			return n;
		}

		[Fact]
		public void TupleArrayMakesOneSliderPerElement()
		{
			MultiSlider multiSlider = CreateSlider(new float[] { 0.2f, 0.3f, 0.6f });
			Assert.Equal(3, CountVisible(multiSlider));
			Assert.Equal(10, ((TrackBar)multiSlider.Controls[0]).Maximum);
			Assert.Equal(6, ((TrackBar)multiSlider.Controls[2]).Value);
			Assert.Equal(new float[] { 0.2f, 0.3f, 0.6f }, multiSlider.TupleArray);
			int nHeight = multiSlider.Height;

			multiSlider.TupleArray = new float[] { 0.3f };
			Assert.Equal(1, CountVisible(multiSlider));
			Assert.True(multiSlider.Height < nHeight);
			Assert.Equal(new float[] { 0.3f }, multiSlider.TupleArray);
		}

		[Fact]
		public void FloatOnStepKeepsItsStep()
		{
			float[] values = new float[] { 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f };
			MultiSlider multiSlider = CreateSlider(values);
			float[] result = (float[])multiSlider.TupleArray;
			for (int i = 0; i < values.Length; i++) {
				Assert.Equal(values[i], result[i], 6);
			}
			multiSlider.TupleArray = new float[] { 0.55f };
			Assert.Equal(new float[] { 0.5f }, multiSlider.TupleArray);
		}

		[Fact]
		public void IntegerRangeRoundsStepCountUp()
		{
			MultiSlider multiSlider = new MultiSlider();
			multiSlider.Minimum = 0;
			multiSlider.Maximum = 10;
			multiSlider.Step = 3;
			multiSlider.TupleArray = new int[] { 6 };
			Assert.Equal(4, ((TrackBar)multiSlider.Controls[0]).Maximum);
			Assert.Equal(2, ((TrackBar)multiSlider.Controls[0]).Value);
			((TrackBar)multiSlider.Controls[0]).Value = 3;
			Assert.Equal(new int[] { 9 }, multiSlider.TupleArray);
		}

		[Fact]
		public void Editor_WithoutValueRangeLeavesValue()
		{
			Sample sample = new Sample();
			float[] value = new float[] { 0.3f };
			TestEditorContext context = new TestEditorContext(sample, "Plain", control => { });
			Assert.Same(value, new MultiSliderEditor().EditValue(context, context, value));
			Assert.Equal(0, context.DropDownCount);
		}

		[Fact]
		public void Editor_ReturnsDropDownResult()
		{
			Sample sample = new Sample();
			TestEditorContext context = new TestEditorContext(sample, "Offset", control => {
				((TrackBar)control.Controls[0]).Value = 4;
			});
			object result = new MultiSliderEditor().EditValue(context, context, sample.Offset);
			Assert.Equal(new float[] { 0.4f, 0.3f, 0.6f }, result);
			// Only the slider's live update writes to the interactive component.
			Assert.Equal(new float[] { 0.4f, 0.3f, 0.6f }, sample.Offset);
		}

		[Fact]
		public void Editor_EscapeRestoresOriginal()
		{
			Sample sample = new Sample();
			float[] original = sample.Offset;
			TestEditorContext context = new TestEditorContext(sample, "Offset", control => {
				((TrackBar)control.Controls[0]).Value = 4;
				TestEditorContext.PressEscape(control);
			});
			Assert.Same(original, new MultiSliderEditor().EditValue(context, context, original));
			Assert.Same(original, sample.Offset);
		}

		[Fact]
		public void ResettableTrackBar_QuickMouseUpsReset()
		{
			ResettableTrackBar slider = new ResettableTrackBar();
			slider.DefaultValue = 2;
			slider.Value = 7;
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
			TestEditorContext.Invoke(slider, "OnMouseUp", e);
			Assert.Equal(7, slider.Value);
			TestEditorContext.Invoke(slider, "OnMouseUp", e);
			Assert.Equal(2, slider.Value);
		}
	}
}
