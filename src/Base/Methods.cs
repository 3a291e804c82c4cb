using System;

namespace Base
{
    public static class Methods
    {
        private static readonly string[] FreqUnits = { "GHz", "MHz", "KHz", "Hz" };
        private static readonly double[] FreqScales = { 1e9, 1e6, 1e3, 1 };
        private static readonly string[] TimeUnits = { "s", "ms", "us", "ns", "ps" };
        private static readonly double[] TimeScales = { 1, 1e-3, 1e-6, 1e-9, 1e-12 };

        /// <summary>
        /// "&lt;number&gt; &lt;unit&gt;" in the largest of GHz, MHz, KHz and Hz that keeps the
        /// number at 1 or more, without trailing zeros: 2.5e9 gives "2.5 GHz", 0 gives "0 Hz".
        /// InputToolStrip parses this text back by its space and its unit names.
        /// </summary>
        public static string FreqConvert(double hz)
        {
            return Convert(hz, FreqUnits, FreqScales, 1);
        }

        /// <summary>
        /// A number in one of FreqConvert's units (GHz, MHz, KHz) in Hz; any other unit is Hz.
        /// </summary>
        public static double ToHz(double value, string unit)
        {
            int i = Array.IndexOf(FreqUnits, unit);
            return i < 0 ? value : value * FreqScales[i];
        }

        /// <summary>
        /// The same kind of text for a delay, in s, ms, us, ns or ps.
        /// </summary>
        public static string GroupDelayConvert(double seconds)
        {
            return Convert(seconds, TimeUnits, TimeScales, 1e-15);
        }

        private static string Convert(double value, string[] units, double[] scales, double resolution)
        {
            int i = 0;
            while (i < scales.Length - 1 && Math.Abs(value) < scales[i])
                i++;
            // Digits down to the resolution of the smallest unit, so no trailing zeros are kept.
            int digits = Math.Max(0, Math.Min(15, (int)Math.Round(Math.Log10(scales[i] / resolution))));
            return Math.Round(value / scales[i], digits).ToString("0." + new string('#', Math.Max(1, digits))) + " " + units[i];
        }
    }
}
