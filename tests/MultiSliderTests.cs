/*
 * Tests how MultiSlider maps tuple elements to TrackBar positions and back, how MultiSliderEditor
 * uses ValueRangeAttribute, its drop-down result and Escape, and ResettableTrackBar's reset on
 * repeated mouse-ups.
 */
using System;
using System.ComponentModel;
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
			// 0 to 1 in steps of 0.1 gives TrackBar positions 0 to 10.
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
			// 0.6 over the step 0.1 gives position 6.
			Assert.Equal(6, ((TrackBar)multiSlider.Controls[2]).Value);
			Assert.Equal(new float[] { 0.2f, 0.3f, 0.6f }, multiSlider.TupleArray);
			// Kept to show that a shorter tuple shrinks the control.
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
			for (int i = 0; i < values.Length; i++) {
				// Multiples of 0.1 land on their own position even though they are not exact in
				// binary.
				Assert.Equal(i + 1, ((TrackBar)multiSlider.Controls[i]).Value);
			}
			// A value between steps sits on the lower step and is kept until its slider moves.
			multiSlider.TupleArray = new float[] { 0.55f };
			Assert.Equal(5, ((TrackBar)multiSlider.Controls[0]).Value);
			Assert.Equal(new float[] { 0.55f }, multiSlider.TupleArray);
		}

		[Fact]
		public void AssigningWhileAttachedWritesNothing()
		{
			Sample sample = new Sample();
			float[] original = sample.Offset;
			MultiSlider multiSlider = CreateSlider(original);
			// With the component and descriptor attached, slider moves write live; setting Step or
			// TupleArray afterwards is expected to write nothing, so the sample keeps its original
			// array.
			multiSlider.InteractiveComponent = sample;
			multiSlider.InteractivePropertyDescriptor = TypeDescriptor.GetProperties(sample)["Offset"];
			multiSlider.Step = 0.25f;
			multiSlider.TupleArray = new float[] { 0.55f };
			Assert.Same(original, sample.Offset);
		}

		[Fact]
		public void IntegerRangeRoundsStepCountUp()
		{
			MultiSlider multiSlider = new MultiSlider();
			multiSlider.Minimum = 0;
			multiSlider.Maximum = 10;
			// 10 / 3 is 3.33 steps, rounded up to 4, so positions run 0 to 4.
			multiSlider.Step = 3;
			multiSlider.TupleArray = new int[] { 6 };
			Assert.Equal(4, ((TrackBar)multiSlider.Controls[0]).Maximum);
			// 6 / 3 gives position 2.
			Assert.Equal(2, ((TrackBar)multiSlider.Controls[0]).Value);
			((TrackBar)multiSlider.Controls[0]).Value = 3;
			// Position 3 maps back to 3 × 3 = 9.
			Assert.Equal(new int[] { 9 }, multiSlider.TupleArray);
		}

		[Fact]
		public void Editor_WithoutValueRangeLeavesValue()
		{
			Sample sample = new Sample();
			float[] value = new float[] { 0.3f };
			TestEditorContext context = new TestEditorContext(sample, "Plain", control => { });
			// Plain has no ValueRangeAttribute, so the editor returns the same array without a
			// drop-down.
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
			// Moving the first slider to 4 makes 0.4; the other elements keep their values.
			object result = new MultiSliderEditor().EditValue(context, context, sample.Offset);
			Assert.Equal(new float[] { 0.4f, 0.3f, 0.6f }, result);
			// Only the slider's live update writes to the interactive component.
			Assert.Equal(new float[] { 0.4f, 0.3f, 0.6f }, sample.Offset);
		}

		[Fact]
		public void Editor_OutOfRangeValueSitsAtTheEnds()
		{
			Sample sample = new Sample();
			sample.Offset = new float[] { -1f, 2f };
			int[] positions = new int[2];
			TestEditorContext context = new TestEditorContext(sample, "Offset", control => {
				for (int i = 0; i < positions.Length; i++) {
					positions[i] = ((TrackBar)control.Controls[i]).Value;
				}
			});
			// Nothing moved, so -1 and 2 come back unchanged while the sliders show them clamped
			// to 0 and 10.
			Assert.Equal(new float[] { -1f, 2f }, new MultiSliderEditor().EditValue(context, context, sample.Offset));
			Assert.Equal(new int[] { 0, 10 }, positions);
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
			// After a live move to 0.4, Escape returns the original instance and writes it back to
			// the sample.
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
			// The first mouse-up leaves the value at 7.
			TestEditorContext.Invoke(slider, "OnMouseUp", e);
			Assert.Equal(7, slider.Value);
			// A second mouse-up right after resets it to DefaultValue, 2.
			TestEditorContext.Invoke(slider, "OnMouseUp", e);
			Assert.Equal(2, slider.Value);
		}
	}
}
