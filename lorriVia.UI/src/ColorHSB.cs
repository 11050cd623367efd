/*
 * Holds a color as hue in degrees plus saturation, brightness and alpha, converting to and from
 * red, green and blue. FromArgb takes the largest channel as brightness and uses which channel it
 * is to pick the hue formula. ToArgbTuple splits the hue into a 60-degree sector and a fraction to
 * rebuild the channels.
 */
using System;

namespace lorriVia.UI
{
	public struct ColorHSB
	{
		private ColorHSB(float fHue, float fSaturation, float fBrightness, float fAlpha)
		{
			_fHue = fHue;
			_fSaturation = fSaturation;
			_fBrightness = fBrightness;
			_fAlpha = fAlpha;
		}

		public float Hue {
			get {
				return _fHue;
			}
		}

		public float Saturation {
			get {
				return _fSaturation;
			}
		}

		public float Brightness {
			get {
				return _fBrightness;
			}
		}

		public float Alpha {
			get {
				return _fAlpha;
			}
		}

		public static ColorHSB FromHSB(float h, float s, float b)
		{
			return FromHSB(h, s, b, 1f);
		}

		public static ColorHSB FromHSB(float h, float s, float b, float a)
		{
			return new ColorHSB(h, s, b, a);
		}

		
		public static ColorHSB FromArgb(float r, float g, float b)
		{
			return FromArgb(1f, r, g, b);
		}
        
		public static ColorHSB FromArgb(float a, float r, float g, float b)
		{
			ColorHSB hsb = new ColorHSB();
		
			float min;
			float max = r;
		
			if (r >= g && r >= b) {
				min = Math.Min(g, b);
				max = r;
				// In the red sector, IEEERemainder maps the value into [-60, 60], so hues just
				// below red come out negative: r=1, g=0, b=0.5 gives 330, which becomes -30.
				hsb._fHue = (min == max) ? 0f : (float)(Math.IEEERemainder (60 * (g - b) / (max - min) + 360, 360));
			} else if (g >= r && g >= b) {
				min = Math.Min(r, b);
				max = g;
				hsb._fHue = (min == max) ? 0f : 60 * (b - r ) / (max - min) + 120;
			} else {
				min = Math.Min(r, g);
				max = b;
				hsb._fHue = (min == max) ? 0f : 60 * (r - g ) / (max - min) + 240;
			}
			
			// A zero max means black, so saturation is set to 0 rather than dividing by zero.
			hsb._fSaturation = (max == 0) ? 0f : (float)(1.0 - (min / max));
			hsb._fBrightness = max;
			hsb._fAlpha = a;
			
			return hsb;
		}

		public float[] ToArgbTuple()
		{
			int Hi = (int)Math.Floor(_fHue / 60) % 6;
			// C# % keeps the sign of a negative hue: -30 gives floor(-0.5) % 6 = -1, which is
			// corrected to sector 5, with f = 0.5.
			if (Hi < 0) Hi = Hi + 6;
            
			float f = _fHue / 60 - (float)Math.Floor(_fHue / 60);
			if (f < 0) f = f + 1;
            
			float p = _fBrightness * (1 - _fSaturation);
			float q = _fBrightness * (1 - f * _fSaturation);
			float u = _fBrightness * (1 - (1 - f) * _fSaturation);
            
			// Results come back as R, G, B, A; the -30 example above rebuilds {1, 0, 0.5, a}.
			switch (Hi) {
				case 0: return new float[4] {_fBrightness, u, p, _fAlpha};
				case 1: return new float[4] {q, _fBrightness, p, _fAlpha};
				case 2: return new float[4] {p, _fBrightness, u, _fAlpha};
				case 3: return new float[4] {p, q, _fBrightness, _fAlpha};
				case 4: return new float[4] {u, p, _fBrightness, _fAlpha};
				case 5: return new float[4] {_fBrightness, p, q, _fAlpha};
			}
			return null;
		}

		public override string ToString()
		{
			return String.Format("H: {0}°; S: {1}; B:{2}; A:{3}", _fHue, _fSaturation, _fBrightness, _fAlpha);
		}

		private float _fHue, _fSaturation, _fBrightness, _fAlpha;
	}
}
