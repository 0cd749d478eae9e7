using System;
using System.Drawing;

namespace DSMReferenceApp
{
    /// <summary>
    /// A colour held as hue, saturation and luminosity, with the luminosity on a 0 to 240 scale.
    /// </summary>
    public class HSLColor
    {
        // Hue, saturation and luminosity, each 0 to 1
        private double _Hue;
        private double _Saturation;
        private double _Luminosity;

        /// <summary>
        /// Luminosity from 0 (black) to 240 (white); values outside are held at the ends.
        /// </summary>
        public float Luminosity
        {
            get { return (float)(_Luminosity * 240.0); }
            set { _Luminosity = Math.Min(1.0, Math.Max(0.0, value / 240.0)); }
        }

        public HSLColor(Color color)
        {
            _Hue = color.GetHue() / 360.0;
            _Saturation = color.GetSaturation();
            _Luminosity = color.GetBrightness();
        }

        public static implicit operator Color(HSLColor hsl)
        {
            double l = hsl._Luminosity;
            double s = hsl._Saturation;
            double q = l < 0.5 ? l * (1 + s) : l + s - l * s;
            double p = 2 * l - q;
            return Color.FromArgb(Channel(p, q, hsl._Hue + 1.0 / 3), Channel(p, q, hsl._Hue), Channel(p, q, hsl._Hue - 1.0 / 3));
        }

        /// <summary>
        /// One RGB channel (0 to 255) from the two luminosity bounds and a hue offset.
        /// </summary>
        private static int Channel(double p, double q, double t)
        {
            if (t < 0) t += 1;
            if (t > 1) t -= 1;
            double v;
            if (t < 1.0 / 6) v = p + (q - p) * 6 * t;
            else if (t < 0.5) v = q;
            else if (t < 2.0 / 3) v = p + (q - p) * (2.0 / 3 - t) * 6;
            else v = p;
            return (int)Math.Round(v * 255);
        }
    }
}
