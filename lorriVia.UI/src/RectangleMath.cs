/*
 * Computes bounding rectangles of point arrays by folding each point through PointMath.Min and
 * PointMath.Max, starting from extreme sentinel corners.
 */
using System;
using System.Drawing;

namespace lorriVia.UI
{
	public static class RectangleMath
	{
		public static Rectangle Bounds(Point[] points)
		{
			Point leftTop = new Point(Int32.MaxValue, Int32.MaxValue);
			Point rightBottom = new Point(Int32.MinValue, Int32.MinValue);
			
			foreach (Point p in points) {
				leftTop = PointMath.Min(leftTop, p);
				rightBottom = PointMath.Max(rightBottom, p);
			}
					
			// The size is the difference between the corners, so the rectangle's right and bottom
			// equal the far corner rather than lying one past it.
			return new Rectangle(leftTop, (Size)rightBottom - (Size)leftTop);
		}
		
		public static RectangleF Bounds(PointF[] points)
		{
			PointF leftTop = new PointF(Int32.MaxValue, Int32.MaxValue);
			PointF rightBottom = new PointF(Int32.MinValue, Int32.MinValue);
			
			foreach (PointF p in points) {
				leftTop = PointMath.Min(leftTop, p);
				rightBottom = PointMath.Max(rightBottom, p);
			}
					
			return new RectangleF(leftTop, new SizeF(rightBottom) - new SizeF(leftTop));
		}
	}
}
