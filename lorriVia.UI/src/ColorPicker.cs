/*
 * Draws an interactive color chooser with a hue and saturation wheel, a two-part brightness strip
 * and an alpha strip, and keeps one HSB color in step with the mouse. Mouse input becomes
 * normalized marker positions (_wheelPos, _fBrightnessPos, _fAlphaPos). UpdateColor derives the
 * color from those positions, and UpdateFromColor does the reverse when a color tuple is set from
 * outside. The hit-test rectangles are written only by the paint methods, so clicks are located
 * against the layout of the last paint. Each color change from the mouse is also written through
 * the optional property descriptor to the interactive component, and a right click closes the
 * editor drop-down when an editor service is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using lorriVia.UI.Design;

namespace lorriVia.UI
{
    /// <summary>
    /// Holds the color as ColorHSB, whose brightness may exceed 1. Color tuples are floats in R, G,
    /// B, A order.
    /// </summary>
    public class ColorPicker : Control
    {
        /// <summary>
        /// Current color, and the only source for the Color and ColorTuple getters.
        /// </summary>
        private ColorHSB _color;
        /// <summary>
        /// Hit-test rectangles set during painting: the wheel square, the X and N brightness halves
        /// and the alpha strip.
        /// </summary>
        private RectangleF _wheelBounds;
        private RectangleF _brightnessBoundsX;
        private RectangleF _brightnessBoundsN;
        private RectangleF _alphaBounds;
        /// <summary>
        /// Cached full-brightness wheel image, rebuilt only when the wheel size in whole pixels
        /// changes.
        /// </summary>
        private Bitmap _colorWheel;

        /// <summary>
        /// Wheel marker in 0..1 units of the wheel square, where (0.5, 0.5) is the center. The
        /// brightness and alpha markers are fractions along their strips, and a negative brightness
        /// position stands for brightness above 1.
        /// </summary>
        private SizeF _wheelPos;
        private float _fBrightnessPos;
        private float _fAlphaPos;

        private ToolTip _colorToolTip;
        /// <summary>
        /// Time of the last tooltip display in milliseconds, used to show the tooltip at most once
        /// per 160 ms.
        /// </summary>
        private long _nLastMouseMoveMS;

        /// <summary>
        /// Optional hosts: the editor service whose drop-down a right click closes, and a component
        /// plus descriptor that receive each new color tuple.
        /// </summary>
        private IWindowsFormsEditorService _editorService;
        private IInteractiveComponent _interactiveComponent;
        private PropertyDescriptor _interactivePropertyDescriptor;

        /// <summary>
        /// Set when Escape reaches ProcessDialogKey and never cleared in this class.
        /// </summary>
        private bool _bEscapePressed;

        /// <summary>
        /// Enables owner drawing with double buffering. Creates the tooltip under components so
        /// that Dispose releases it, and starts at opaque black.
        /// </summary>
        public ColorPicker()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();

            components = new Container();
            _colorToolTip = new ToolTip(components);

            UpdateFromColorTuple(new float[] { 0f, 0f, 0f, 1f });
        }

        /// <summary>
        /// Converts the current color to a GDI+ Color, scaling down channels above 1 as
        /// TupleToColor does.
        /// </summary>
        public Color Color
        {
            get
            {
                return TupleToColor(_color.ToArgbTuple());
            }
        }

        /// <summary>
        /// Setting this recomputes all marker positions and repaints at once.
        /// </summary>
        public float[] ColorTuple
        {
            get
            {
                return _color.ToArgbTuple();
            }
            set
            {
                UpdateFromColorTuple(value);
            }
        }

        public IWindowsFormsEditorService EditorService
        {
            get
            {
                return _editorService;
            }
            set
            {
                _editorService = value;
            }
        }

        public IInteractiveComponent InteractiveComponent
        {
            get
            {
                return _interactiveComponent;
            }
            set
            {
                _interactiveComponent = value;
            }
        }

        public PropertyDescriptor InteractivePropertyDescriptor
        {
            get
            {
                return _interactivePropertyDescriptor;
            }
            set
            {
                _interactivePropertyDescriptor = value;
            }
        }

        public bool EscapePressed
        {
            get
            {
                return _bEscapePressed;
            }
        }

        /// <summary>
        /// Maps the first three entries to 0..255 after dividing them by the largest of them when
        /// that exceeds 1, so over-bright colors keep their channel ratios: (2, 1, 0) gives fMaxVal
        /// 2 and (255, 127, 0). Missing channels stay 0, and a missing alpha stays 255.
        /// </summary>
        public static Color TupleToColor(float[] floatTuple)
        {
            float fMaxVal = 1f;
            for (int i = 0; i < floatTuple.Length && i < 3; i++)
            {
                fMaxVal = Math.Max(fMaxVal, floatTuple[i]);
            }
            int[] intTuple = new int[4] { 0, 0, 0, 255 };
            for (int i = 0; i < floatTuple.Length && i < 3; i++)
            {
                intTuple[i] = (int)(floatTuple[i] / fMaxVal * 255f);
            }
            // Alpha is not divided by fMaxVal; it is clamped to 0..255 instead.
            if (floatTuple.Length >= 4)
            {
                intTuple[3] = (int)(floatTuple[3] * 255f);
                if (intTuple[3] < 0)
                {
                    intTuple[3] = 0;
                }
                else if (intTuple[3] > 255)
                {
                    intTuple[3] = 255;
                }
            }
            return Color.FromArgb(intTuple[3], intTuple[0], intTuple[1], intTuple[2]);
        }

        /// <summary>
        /// Copies the tuple over a default of opaque black, so a three-entry tuple keeps alpha 1,
        /// then derives the marker positions and repaints immediately.
        /// </summary>
        protected void UpdateFromColorTuple(float[] colorTuple)
        {
            float[] fColor = new float[] { 0f, 0f, 0f, 1f };
            for (int i = 0; i < colorTuple.Length; i++)
            {
                fColor[i] = colorTuple[i];
            }
            _color = ColorHSB.FromArgb(fColor[3], fColor[0], fColor[1], fColor[2]);
            UpdateFromColor();
            Refresh();
        }

        /// <summary>
        /// Lays out the client area inside Padding. A square wheel takes the smaller remaining
        /// dimension, and two strips follow along the longer axis. DrawAndUpdateBrightnessSlider
        /// splits the first strip into its X and N halves, and the second strip, boundsBrightnessN,
        /// is used for alpha. The draw calls also store the hit-test bounds that TrackMouse reads.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            RectangleF boundsWheel, boundsBrightnessX, boundsBrightnessN;
            RectangleF boundsClient = new RectangleF(new Point(Padding.Left, Padding.Top), ClientSize - Padding.Size);
            SizeF maxAxis = SizeMath.MaxAxis(boundsClient.Size);
            SizeF minAxis = SizeMath.MinAxis(boundsClient.Size);
            SizeF borderMask = SizeMath.MaskAxis(maxAxis, SizeMath.Scale(Padding.Size, 0.5f));
            SizeF centerAxis = SizeMath.Scale(maxAxis, 0.0625f);
            SizeF wheelSize = boundsClient.Size - SizeMath.Scale(centerAxis + borderMask, 2f);
            wheelSize = SizeMath.FromScalar(SizeMath.Min(wheelSize));
            SizeF wheelAxis = SizeMath.MaskAxis(maxAxis, wheelSize);
            SizeF sliderAxis = (SizeMath.Scale(maxAxis - wheelAxis, 0.5f) - borderMask);
            SizeF sliderSize = sliderAxis + minAxis;
            boundsWheel = new RectangleF(boundsClient.Location, wheelSize);
            boundsBrightnessX = new RectangleF(boundsWheel.Location + wheelAxis + borderMask, sliderSize);
            boundsBrightnessN = new RectangleF(boundsBrightnessX.Location + sliderAxis + borderMask, sliderSize);
            e.Graphics.Clear(BackColor);
            DrawAndUpdateColorWheel(e.Graphics, boundsWheel);
            DrawAndUpdateBrightnessSlider(e.Graphics, boundsBrightnessX);
            DrawAndUpdateAlphaSlider(e.Graphics, boundsBrightnessN);
        }

        /// <summary>
        /// A left double click resets whichever parts lie under the pointer.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            if (e.Button == MouseButtons.Left)
            {
                TrackResetClick(e);
            }
        }

        /// <summary>
        /// A left or right press moves the markers, and a right press then also closes the editor
        /// drop-down.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right )
            {
                TrackMouse(e);
            }
            if (e.Button == MouseButtons.Right && _editorService != null)
            {
                _editorService.CloseDropDown();
            }
        }

        /// <summary>
        /// Only a left-button drag keeps tracking.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (e.Button == MouseButtons.Left)
            {
                TrackMouse(e);
            }
        }

        /// <summary>
        /// Converts the pointer to normalized positions for every region it falls in. Each
        /// rectangle is grown by one pixel so that presses on the edge count.
        /// </summary>
        private void TrackMouse(MouseEventArgs e)
        {
            bool bUpdateColor = false;
            if (RectangleF.Inflate(_wheelBounds, 1f, 1f).Contains(e.X, e.Y))
            {
                _wheelPos = SizeMath.Scale(new SizeF(e.X, e.Y) - new SizeF(_wheelBounds.Location), SizeMath.OneOver(_wheelBounds.Size));

                SizeF vWheelVector = SizeMath.Scale(_wheelPos, 2f) - SizeMath.FromScalar(1f);
                float fWheelLength = SizeMath.Length(vWheelVector);
                // Points outside the unit circle are pulled back to radius 0.501 in wheel units. A
                // press at normalized (1.2, 0.5) gives vector (1.4, 0), length 1.4, and ends at
                // (1.001, 0.5) on the rim.
                if (fWheelLength > 1.001f)
                {
                    _wheelPos = SizeMath.Scale(vWheelVector, 0.501f / fWheelLength) + SizeMath.FromScalar(0.5f);
                }

                bUpdateColor = true;
            }
            if (RectangleF.Inflate(_brightnessBoundsN, 1f, 1f).Contains(e.X, e.Y) ||
                RectangleF.Inflate(_brightnessBoundsX, 1f, 1f).Contains(e.X, e.Y))
            {
                // Both brightness halves are measured from the N half's origin. The X half lies
                // before it, so a press there gives a negative position, which UpdateColor maps to
                // brightness above 1.
                SizeF vBrightness = SizeMath.Scale(new SizeF(e.X, e.Y) - new SizeF(_brightnessBoundsN.Location), SizeMath.OneOver(_brightnessBoundsN.Size));
                vBrightness = SizeMath.MaskAxis(SizeMath.MaxAxis(_brightnessBoundsN.Size), vBrightness);
                _fBrightnessPos = (vBrightness.Width != 0f) ? (vBrightness.Width) : (vBrightness.Height);

                bUpdateColor = true;
            }
            if (RectangleF.Inflate(_alphaBounds, 1f, 1f).Contains(e.X, e.Y))
            {
                SizeF vAlpha = SizeMath.Scale(new SizeF(e.X, e.Y) - new SizeF(_alphaBounds.Location), SizeMath.OneOver(_alphaBounds.Size));
                vAlpha = SizeMath.MaskAxis(SizeMath.MaxAxis(_alphaBounds.Size), vAlpha);
                _fAlphaPos = (vAlpha.Width != 0f) ? (vAlpha.Width) : (vAlpha.Height);

                bUpdateColor = true;
            }

            // Invalidate followed by Update repaints synchronously, so the markers follow the
            // drag.
            if (bUpdateColor)
            {
                UpdateColor();
                Invalidate();
                Update();

                // Shows the color text at the lower right of the client area for 5 seconds, at
                // most once per 160 ms.
                long nTimeMS = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                if (nTimeMS - _nLastMouseMoveMS > 160)
                {
                    _colorToolTip.Show(_color.ToString(), this, (Point)ClientSize, 5000);
                    _nLastMouseMoveMS = nTimeMS;
                }
            }
        }

        /// <summary>
        /// Resetting the wheel gives its center (saturation 0), brightness position 0 gives
        /// brightness 1, and alpha position 0 gives alpha 1. Unlike TrackMouse, this uses the exact
        /// bounds without the one-pixel margin.
        /// </summary>
        private void TrackResetClick(MouseEventArgs e)
        {
            bool bUpdateColor = false;
            if (_wheelBounds.Contains(e.X, e.Y))
            {
                _wheelPos = SizeMath.FromScalar(0.5f);
                bUpdateColor = true;
            }
            if (_brightnessBoundsN.Contains(e.X, e.Y) ||
                _brightnessBoundsX.Contains(e.X, e.Y))
            {
                _fBrightnessPos = 0f;
                bUpdateColor = true;
            }
            if (_alphaBounds.Contains(e.X, e.Y))
            {
                _fAlphaPos = 0f;
                bUpdateColor = true;
            }

            if (bUpdateColor)
            {
                UpdateColor();
                Refresh();
            }
        }

        /// <summary>
        /// Builds the wheel bitmap only when it is missing or resized. Each of 1536 rim points
        /// takes the fully saturated hue at its angle, and a path gradient blends them to white at
        /// the center, so distance from the center acts as saturation. The cached image is then
        /// drawn through a brightness color matrix, followed by the marker.
        /// </summary>
        private void DrawAndUpdateColorWheel(Graphics graphics, RectangleF bounds)
        {
            PointF center = bounds.Location + SizeMath.Scale(bounds.Size, 0.5f);
            float fRadius = SizeMath.Min(bounds.Size) / 2f;
            // The wheel is a centered square with the smaller side, and it also becomes the
            // hit-test bounds.
            _wheelBounds = new RectangleF(center - SizeMath.FromScalar(fRadius), SizeMath.FromScalar(2f * fRadius));
            if (_colorWheel == null || _colorWheel.Width != (int)_wheelBounds.Width || _colorWheel.Height != (int)_wheelBounds.Height)
            {
                RectangleF bitmapBounds = new RectangleF(new PointF(0f, 0f), _wheelBounds.Size);
                PointF bitmapCenter = bitmapBounds.Location + SizeMath.Scale(bitmapBounds.Size, 0.5f);

                int nPathPoints = 6 * 4 * 4 * 4 * 4;
                Point[] arrPathPoints = new Point[nPathPoints];
                Color[] arrSurroundColors = new Color[nPathPoints];
                for (int i = 0; i < nPathPoints; i++)
                {
                    float fAngle = i * 360f / nPathPoints;
                    double fTheta = fAngle * Math.PI / 180;
                    arrPathPoints[i] = Point.Truncate(new PointF(bitmapCenter.X + fRadius * (float)Math.Cos(fTheta), bitmapCenter.Y + fRadius * (float)Math.Sin(fTheta)));
                    arrSurroundColors[i] = TupleToColor(ColorHSB.FromHSB(fAngle, 1f, 1f).ToArgbTuple());
                }

                PathGradientBrush fillColorWheel = new PathGradientBrush(arrPathPoints);
                fillColorWheel.SurroundColors = arrSurroundColors;
                fillColorWheel.CenterPoint = bitmapCenter;
                fillColorWheel.CenterColor = Color.White;

                // The old bitmap is released before it is replaced.
                if (_colorWheel != null)
                {
                    _colorWheel.Dispose();
                }
                _colorWheel = new Bitmap((int)bitmapBounds.Width, (int)bitmapBounds.Height, PixelFormat.Format32bppArgb);
                Graphics bitmapGraphics = Graphics.FromImage(_colorWheel);
                bitmapGraphics.FillEllipse(fillColorWheel, bitmapBounds);
                bitmapGraphics.Dispose();
                fillColorWheel.Dispose();
            }
            graphics.SmoothingMode = SmoothingMode.None;
            // Builds a diagonal matrix: red, green and blue are scaled by brightness capped at 1,
            // while alpha and the translation entry stay 1. Brightness above 1 therefore shows the
            // wheel at full brightness.
            ColorMatrix cmWheel = new ColorMatrix();
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    cmWheel[i, j] = (i == j) ? ((j < 3) ? Math.Min(_color.Brightness, 1f) : 1f) : 0f;
                }
            }
            ImageAttributes iaWheel = new ImageAttributes();
            iaWheel.SetColorMatrix(cmWheel);
            graphics.DrawImage(_colorWheel, Rectangle.Truncate(_wheelBounds), 0, 0, (int)_wheelBounds.Width, (int)_wheelBounds.Height, GraphicsUnit.Pixel, iaWheel);
            iaWheel.Dispose();

            // The marker is a 6-pixel circle at _wheelPos, drawn gray below brightness 0.4 so it
            // shows on a dark wheel.
            float fWheelPosSize = 3f;
            PointF posWheelPos = _wheelBounds.Location + SizeMath.Scale(_wheelBounds.Size, _wheelPos);
            RectangleF boundsWheelPos = new RectangleF(posWheelPos - SizeMath.FromScalar(fWheelPosSize), SizeMath.FromScalar(2f * fWheelPosSize));

            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.DrawEllipse(_color.Brightness < 0.4f ? Pens.Gray : Pens.Black, boundsWheelPos);
        }

        /// <summary>
        /// Splits its bounds along the longer axis. X fades from white to the current hue at
        /// brightness 1, and N fades from that hue to black.
        /// </summary>
        private void DrawAndUpdateBrightnessSlider(Graphics graphics, RectangleF bounds)
        {
            SizeF subBoundsSize = SizeMath.Scale(SizeMath.MaxAxis(bounds.Size), 0.5f);
            SizeF tilesSize = SizeMath.MinAxis(bounds.Size);
            _brightnessBoundsX = new RectangleF(bounds.Location, subBoundsSize + tilesSize);
            _brightnessBoundsN = new RectangleF(_brightnessBoundsX.Location + subBoundsSize, subBoundsSize + tilesSize);

            Color endColor = TupleToColor(ColorHSB.FromHSB(_color.Hue, _color.Saturation, 1f).ToArgbTuple());

            LinearGradientBrush fillBrightnessX = new LinearGradientBrush(_brightnessBoundsX.Location, _brightnessBoundsX.Location + _brightnessBoundsX.Size, Color.White, endColor);
            LinearGradientBrush fillBrightnessN = new LinearGradientBrush(_brightnessBoundsN.Location, _brightnessBoundsN.Location + _brightnessBoundsN.Size, endColor, Color.Black);

            graphics.SmoothingMode = SmoothingMode.None;
            graphics.FillRectangle(fillBrightnessX, _brightnessBoundsX);
            graphics.FillRectangle(fillBrightnessN, _brightnessBoundsN);
            fillBrightnessX.Dispose();
            fillBrightnessN.Dispose();

            float fPositionSize = 2f;
            // Places the marker from N's origin, so positions 0..1 fall in N and negative
            // positions fall back into X, matching TrackMouse. The marker turns gray above 0.6,
            // where N is dark.
            PointF posPosition = _brightnessBoundsN.Location + SizeMath.Scale(SizeMath.MaxAxis(_brightnessBoundsN.Size), _fBrightnessPos);
            Rectangle boundsPosition = Rectangle.Truncate(RectangleF.Inflate(new RectangleF(posPosition, tilesSize), fPositionSize, fPositionSize));

            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.DrawRectangle(_fBrightnessPos > 0.6f ? Pens.Gray : Pens.Black, boundsPosition);
        }

        /// <summary>
        /// Draws five gray tiles, every other one shifted by half the strip thickness, as a pattern
        /// behind a gradient from the opaque current color to fully transparent, then the alpha
        /// marker.
        /// </summary>
        private void DrawAndUpdateAlphaSlider(Graphics graphics, RectangleF bounds)
        {
            SizeF alphaAxis = SizeMath.MaxAxis(bounds.Size);
            SizeF tilesSize = SizeMath.MinAxis(bounds.Size);
            _alphaBounds = bounds;
            for (int nTileIndex = 0, nTileCount = 5; nTileIndex < nTileCount; nTileIndex++)
            {
                SizeF tileSize = SizeMath.Scale(alphaAxis, 1f / nTileCount);
                SizeF tileOffset = SizeMath.Scale(tilesSize, 0.5f);
                RectangleF boundsTile = new RectangleF(bounds.Location + SizeMath.Scale(tileSize, nTileIndex), tileSize + tileOffset);
                if (nTileIndex % 2 == 0)
                {
                    boundsTile.Location += tileOffset;
                }
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.FillRectangle(Brushes.Gray, boundsTile);
            }

            // Alpha is forced to 255 so that only the gradient shows transparency.
            Color fromColor = Color.FromArgb(255, TupleToColor(_color.ToArgbTuple()));
            LinearGradientBrush fillAlpha = new LinearGradientBrush(_alphaBounds.Location, _alphaBounds.Location + _alphaBounds.Size, fromColor, Color.FromArgb(0, fromColor));

            graphics.SmoothingMode = SmoothingMode.None;
            graphics.FillRectangle(fillAlpha, _alphaBounds);
            fillAlpha.Dispose();

            float fPositionSize = 2f;
            PointF posPosition = _alphaBounds.Location + SizeMath.Scale(SizeMath.MaxAxis(_alphaBounds.Size), _fAlphaPos);
            Rectangle boundsPosition = Rectangle.Truncate(RectangleF.Inflate(new RectangleF(posPosition, tilesSize), fPositionSize, fPositionSize));

            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // The marker is gray over dark areas: alpha position 0.2 with brightness 0.1 sums to
            // 0.3 and gives gray.
            graphics.DrawRectangle(((_fAlphaPos + _color.Brightness) < 0.5f) ? Pens.Gray : Pens.Black, boundsPosition);
        }

        /// <summary>
        /// Derives HSB from the markers. Hue is the wheel vector's angle in degrees (-180..180),
        /// and saturation is its length capped at 1. A brightness position p of 0 or more gives 1 -
        /// p floored at 0, so 0.3 gives 0.7; a negative p gives 10^(-4p), so -0.25 gives 10. Alpha
        /// is 1 minus its position, clamped to 0..1.
        /// </summary>
        private void UpdateColor()
        {
            SizeF wheelVector = SizeMath.Scale(_wheelPos, 2f) - SizeMath.FromScalar(1f);
            float fHue = (float)(Math.Atan2(wheelVector.Height, wheelVector.Width) * 180 / Math.PI);
            float fSaturation = Math.Min(SizeMath.Length(wheelVector), 1f);
            float fBrightness = (_fBrightnessPos < 0f) ? ((float)Math.Pow(10, -4 * _fBrightnessPos)) : Math.Max(1f - _fBrightnessPos, 0f);
            float fAlpha = Math.Min(Math.Max(1f - _fAlphaPos, 0f), 1f);

            _color = ColorHSB.FromHSB(fHue, fSaturation, fBrightness, fAlpha);
            // Writes the new tuple into the host's property on each change.
            if (_interactiveComponent != null && _interactivePropertyDescriptor != null)
            {
                _interactivePropertyDescriptor.SetValue(_interactiveComponent, ColorTuple);
            }
        }

        /// <summary>
        /// Inverse of UpdateColor. Hue and saturation become a point on the wheel. Brightness above
        /// 1 becomes a negative position (10 gives log10(10) / -4 = -0.25); otherwise the position
        /// is 1 - brightness.
        /// </summary>
        private void UpdateFromColor()
        {
            _wheelPos = new SizeF(_color.Saturation * (float)Math.Cos(_color.Hue * Math.PI / 180) * 0.5f + 0.5f, _color.Saturation * (float)Math.Sin(_color.Hue * Math.PI / 180) * 0.5f + 0.5f);
            _fBrightnessPos = (_color.Brightness > 1f) ? ((float)(Math.Log10(_color.Brightness) / -4)) : (1f - _color.Brightness);
            _fAlphaPos = 1f - _color.Alpha;
        }

        /// <summary>
        /// Records Escape for EscapePressed and still passes the key to the base class.
        /// </summary>
        protected override bool ProcessDialogKey(Keys key)
        {
            if( key == Keys.Escape )
            {
                _bEscapePressed = true;
            }
            return base.ProcessDialogKey(key);
        }

        /// <summary>
        /// Assigned in the constructor after InitializeComponent, and owns the tooltip.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// On explicit disposal, releases the tooltip container and the cached wheel bitmap.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (_colorWheel != null))
            {
                _colorWheel.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets double buffering, 3-pixel padding and a 200x160 default size while layout is
        /// suspended.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.DoubleBuffered = true;
            // 
            // ColorPicker
            // 
            this.Name = "ColorPicker";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(200, 160);
            this.ResumeLayout(false);

        }
    }
}
