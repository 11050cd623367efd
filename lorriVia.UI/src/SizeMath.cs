using System;
using System.Drawing;

namespace lorriVia.UI
{
	public static class SizeMath
	{
		/// <summary>
		/// Keeps the longer component and zeroes the other, e.g. (194, 154) gives (194, 0); a square
		/// keeps its width.
		/// </summary>
		public static SizeF MaxAxis(SizeF v)
		{
			return (v.Width >= v.Height) ? new SizeF(v.Width, 0f) : new SizeF(0f, v.Height);
		}

		/// <summary>
		/// The component that MaxAxis zeroes, e.g. (194, 154) gives (0, 154).
		/// </summary>
		public static SizeF MinAxis(SizeF v)
		{
			return (v.Width >= v.Height) ? new SizeF(0f, v.Height) : new SizeF(v.Width, 0f);
		}

		/// <summary>
		/// Keeps the components of v where mask is non-zero and zeroes the rest.
		/// </summary>
		public static SizeF MaskAxis(SizeF mask, SizeF v)
		{
			return new SizeF((mask.Width != 0f) ? v.Width : 0f, (mask.Height != 0f) ? v.Height : 0f);
		}

		public static SizeF Scale(SizeF v, float f)
		{
			return new SizeF(v.Width * f, v.Height * f);
		}

		public static SizeF Scale(SizeF v, SizeF f)
		{
			return new SizeF(v.Width * f.Width, v.Height * f.Height);
		}

		public static SizeF FromScalar(float f)
		{
			return new SizeF(f, f);
		}

		public static float Min(SizeF v)
		{
			return Math.Min(v.Width, v.Height);
		}

		public static SizeF OneOver(SizeF v)
		{
			return new SizeF(1f / v.Width, 1f / v.Height);
		}

		public static float Length(SizeF v)
		{
			return (float)Math.Sqrt(v.Width * v.Width + v.Height * v.Height);
		}
	}
}
