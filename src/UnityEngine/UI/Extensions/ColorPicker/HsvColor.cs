using System;

namespace UnityEngine.UI.Extensions.ColorPicker
{
    /// <summary>
    /// HSV (Hue, Saturation and Value) color struct, allowing for hue, saturation and value (or brightness) color editing.
    /// </summary>
    public struct HsvColor
    {
        /// <summary>Hue component of the struct.</summary>
        public double H;
        /// <summary>Saturation component of the struct.</summary>
        public double S;
        /// <summary>Value (Brightness) component of the struct.</summary>
        public double V;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="h">Hue value</param>
        /// <param name="s">Saturation value</param>
        /// <param name="v">Value or brightness value</param>
        public HsvColor(double h, double s, double v)
        {
            H = h;
            S = s;
            V = v;
        }

        /// <summary>
        /// Normalised hue of the color
        /// </summary>
        public float NormalizedH
        {
            get
            {
                // The stored hue is in degrees from 0 to 360; the normalised hue maps it to 0..1,
                // so 180 reads as 0.5.
                return (float)H / 360.0f;
            }
            set
            {
                H = value * 360.0;
            }
        }

        /// <summary>
        /// Normalised saturation of the color
        /// </summary>
        public float NormalizedS
        {
            get
            {
                // S and V are already stored in the 0..1 range, so they only need a cast.
                return (float)S;
            }
            set
            {
                S = value;
            }
        }

        /// <summary>
        /// Normalised value (or brightness) of the color
        /// </summary>
        public float NormalizedV
        {
            get
            {
                return (float)V;
            }
            set
            {
                V = value;
            }
        }
        /// <summary>
        /// Overridden ToString to handle correct rounding
        /// </summary>
        /// <returns>A formatted String with Hue, Saturation and Value or Brightness</returns>
        public override string ToString()
        {
            return "{" + H.ToString("f2") + "," + S.ToString("f2") + "," + V.ToString("f2") + "}";
        }
    }
}
