/*
 * Converts colors to and from "#rrggbb" text and derives colors by scaling or blending channels;
 * input alpha is ignored, so results are opaque except the Transparent fallback.
 */
using System;
using System.Drawing;

namespace Support
{
	/// <summary>
	/// Support for drawing
	/// </summary>
	public class Drawing
	{
		public static string ColorToHexString(Color Value)
		{
			string ReturnValue = string.Format("#{0:X2}{1:X2}{2:X2}",Value.R,Value.G,Value.B);
			return ReturnValue.ToLower();
		}

		public static Color ColorFromHexString(string Value)
		{
			// Any other length yields Transparent; the first character isn't checked, and non-hex
			// digits make Convert throw.
			if(Value.Length != 7)
				return Color.Transparent;

			int Red = Convert.ToInt32(Value.Substring(1,2),16);
			int Green = Convert.ToInt32(Value.Substring(3,2),16);
			int Blue = Convert.ToInt32(Value.Substring(5,2),16);

			return Color.FromArgb(Red,Green,Blue);
		}

		public static Color ScaleColor(Color Color,float Scale)
		{
			int Red = Convert.ToInt32(Color.R * Scale);
			int Green = Convert.ToInt32(Color.G * Scale);
			int Blue = Convert.ToInt32(Color.B * Scale);

			// Only the top is clamped: R 200 at Scale 1.5 gives 300, capped to 255.
			return Color.FromArgb(Red > 255 ? 255 : Red,Green > 255 ? 255 : Green,Blue > 255 ? 255 : Blue);
		}

		public static Color GetInterpolatedColor(Color Color1,Color Color2,double Ratio)
		{
			// Ratio 0 yields Color1 and Ratio 1 yields Color2; ToByte rounds each channel.
			return Color.FromArgb(
				Convert.ToByte(Color1.R + (Color2.R - Color1.R) * Ratio),
				Convert.ToByte(Color1.G + (Color2.G - Color1.G) * Ratio),
				Convert.ToByte(Color1.B + (Color2.B - Color1.B) * Ratio));
		}
	}
}
