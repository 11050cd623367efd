/*
 * Tests the tuple text converter and its element names, ValueRangeAttribute defaults, bounds of
 * point sets, decimal-separator formatting, and the assembly resolve handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Reflection.Emit;

using lorriVia.UI.Design;
using Xunit;

namespace lorriVia.UI.Tests
{
	public class DesignTests
	{
		[Fact]
		public void TupleArrayConverter_RoundTripsText()
		{
			TupleArrayConverter<float> converter = new TupleArrayConverter<float>();
			// The text form is braces around values separated by semicolons.
			float[] values = (float[])converter.ConvertFrom(null, CultureInfo.InvariantCulture, "{ 1; 2.5; 3 }");
			Assert.Equal(new float[] { 1f, 2.5f, 3f }, values);
			Assert.Equal("{ 1; 2.5; 3 }", converter.ConvertTo(null, CultureInfo.InvariantCulture, values, typeof(string)));

			// An empty element between semicolons fails with an InvalidCastException whose message
			// shows the expected syntax.
			InvalidCastException e = Assert.Throws<InvalidCastException>(() => converter.ConvertFrom(null, CultureInfo.InvariantCulture, "{ 1;; 2 }"));
			Assert.Contains("Syntax: { #; #; #; ... }", e.Message);
		}

		[Fact]
		public void TupleArrayConverter_NamesSubProperties()
		{
			TupleArrayConverter<float> converter = new TupleArrayConverter<float>();
			Attribute[] filter = new Attribute[] { BrowsableAttribute.Yes };
			Sample sample = new Sample();

			// The context gives the converter the property, whose attributes pick the names:
			// Offset has no Color attribute, so X, Y, Z.
			PropertyDescriptorCollection properties = converter.GetProperties(new TestEditorContext(sample, "Offset", null), sample.Offset, filter);
			Assert.Equal(new string[] { "X", "Y", "Z" }, Names(properties));
			// Each element descriptor reads its own slot of the array passed to GetValue.
			Assert.Equal(sample.Offset[1], properties["Y"].GetValue(sample.Offset));

			properties = converter.GetProperties(new TestEditorContext(sample, "Tint", null), sample.Tint, filter);
			Assert.Equal(new string[] { "R", "G", "B", "A" }, Names(properties));

			// Five elements are more than R, G, B, A cover, so index names are used.
			properties = converter.GetProperties(new TestEditorContext(sample, "Tint", null), new float[5], filter);
			Assert.Equal(new string[] { "[0]", "[1]", "[2]", "[3]", "[4]" }, Names(properties));
		}

		static string[] Names(PropertyDescriptorCollection properties)
		{
			string[] names = new string[properties.Count];
			for (int i = 0; i < names.Length; i++) {
				names[i] = properties[i].Name;
			}
			return names;
		}

		[Fact]
		public void ValueRangeAttribute_DefaultStepAndNullBounds()
		{
			// With no step given, the step is zero.
			Assert.Equal(0.0, new ValueRangeAttribute(0.0, 1.0).Step);
			Assert.Equal(0, new ValueRangeAttribute(0f, 10).Step);
			// A null bound or a null step throws ArgumentNullException.
			Assert.Throws<ArgumentNullException>(() => new ValueRangeAttribute(null, 1f));
			Assert.Throws<ArgumentNullException>(() => new ValueRangeAttribute(0f, 1f, null));
		}

		[Fact]
		public void RectangleMath_BoundsOfPoints()
		{
			// From (3, 2) and (-1, 7): left -1, top 2, width 3 - (-1) = 4, height 7 - 2 = 5.
			Assert.Equal(new Rectangle(-1, 2, 4, 5), RectangleMath.Bounds(new Point[] { new Point(3, 2), new Point(-1, 7) }));
			Assert.Equal(new RectangleF(-1f, 2f, 4.5f, 5f), RectangleMath.Bounds(new PointF[] { new PointF(3.5f, 2f), new PointF(-1f, 7f) }));
		}

		[Fact]
		public void FormatHelper_ForcesSeparator()
		{
			NumberFormatInfo comma = new NumberFormatInfo();
			comma.NumberDecimalSeparator = ",";
			// Whole values keep a trailing separator, as in 26759.
			Assert.Equal("26759.", FormatHelper.ToStringForcePoint(CultureInfo.InvariantCulture, 26759));
			Assert.Equal("2.5", FormatHelper.ToStringForcePoint(CultureInfo.InvariantCulture, 2.5f));
			// The separator comes from the given format provider, here a comma.
			Assert.Equal("26759,", FormatHelper.ToStringForcePoint(comma, 26759.0));
			Assert.Equal("26759,65", FormatHelper.ToStringForcePoint(comma, 26759.65));
			// In exponent form the separator goes before the E.
			Assert.Equal("1.E+20", FormatHelper.ToStringForcePoint(CultureInfo.InvariantCulture, 1e20f));
		}

		[Fact]
		public void AssemblyResolveHelper_FindsLoadedAssemblyByFullName()
		{
			// An assembly defined only in memory is not found by name without help.
			AssemblyBuilder loaded = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("ResolveProbe"), AssemblyBuilderAccess.Run);
			Assert.ThrowsAny<System.IO.IOException>(() => Assembly.Load(loaded.FullName));

			// Delegates over the same static method compare equal, so this one can remove the
			// subscription made by Initialize.
			ResolveEventHandler handler = (ResolveEventHandler)Delegate.CreateDelegate(typeof(ResolveEventHandler),
				typeof(AssemblyResolveHelper).GetMethod("AssemblyResolve_EventHandler", BindingFlags.NonPublic | BindingFlags.Static));
			AssemblyResolveHelper.Initialize();
			try {
				// With the handler in place, the already loaded instance itself comes back.
				Assert.Same(loaded, Assembly.Load(loaded.FullName));
			} finally {
				// An unresolved name would open a message box from here on.
				AppDomain.CurrentDomain.AssemblyResolve -= handler;
			}
		}
	}
}
