/*
 * Component-wise minimum and maximum of two points, integer or float; e.g. Min((3, 2), (-1, 7)) is
 * (-1, 2) and Max is (3, 7), the corners of their bounding box.
 */
using System;
using System.Drawing;

namespace lorriVia.UI
{
	public static class PointMath
	{
		public static Point Min(Point a, Point b)
		{
			return new Point(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y));
		}

		public static Point Max(Point a, Point b)
		{
			return new Point(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
		}

		public static PointF Min(PointF a, PointF b)
		{
			return new PointF(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y));
		}

		public static PointF Max(PointF a, PointF b)
		{
			return new PointF(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
		}
	}
}
