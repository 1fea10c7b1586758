using System.Globalization;
using UnityEngine;

namespace UiData
{
    public static class UIColorBinding
    {
        /// <summary>
        /// Reads "#RRGGBB" or "#RRGGBBAA" (the leading # may be left out); alpha is 1 when not
        /// given, e.g. "#FF8000" gives (1, 0.5, 0, 1).
        /// </summary>
        public static void HexToColor(string hex, out Color color)
        {
            hex = hex.TrimStart('#');
            var a = hex.Length >= 8 ? HexByte(hex, 6) : (byte)255;
            color = new Color32(HexByte(hex, 0), HexByte(hex, 2), HexByte(hex, 4), a);
        }

        private static byte HexByte(string hex, int index)
        {
            return byte.Parse(hex.Substring(index, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }
    }
}
