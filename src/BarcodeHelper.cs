namespace BarcodeLib.Barcode
{
    using System.Drawing;
    using System.Text;
    using System.Text.RegularExpressions;
    using ZXing.Common;

    /// <summary>
    /// What the barcode classes share: the text they encode and the way a symbol is drawn.
    /// </summary>
    internal static class BarcodeHelper
    {
        /// <summary>
        /// ISO-8859-1 maps each byte to the character with the same code and back.
        /// </summary>
        internal static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        /// <summary>
        /// The text to encode: BinaryData, a character a byte, when it is not empty, else Data, in
        /// which "~" and three digits stand for the character with that decimal code when
        /// processTilde is set. Null when there is nothing to encode.
        /// </summary>
        internal static string Content(byte[] binaryData, string data, bool processTilde)
        {
            if (binaryData.Length > 0)
            {
                return Latin1.GetString(binaryData);
            }

            if (string.IsNullOrEmpty(data))
            {
                return null;
            }

            return processTilde ? Regex.Replace(data, "~([0-9]{3})", m => ((char)int.Parse(m.Groups[1].Value)).ToString()) : data;
        }

        /// <summary>
        /// Paints the margins and the symbol white, then each dark module as a black cellWidth x
        /// cellHeight rectangle, the symbol's top left corner at (left, top).
        /// </summary>
        internal static void Draw(Graphics g, BitMatrix symbol, int cellWidth, int cellHeight, int left, int right, int top, int bottom)
        {
            g.FillRectangle(Brushes.White, 0, 0, left + (symbol.Width * cellWidth) + right, top + (symbol.Height * cellHeight) + bottom);
            for (int y = 0; y < symbol.Height; y++)
            {
                for (int x = 0; x < symbol.Width; x++)
                {
                    if (symbol[x, y])
                    {
                        g.FillRectangle(Brushes.Black, left + (x * cellWidth), top + (y * cellHeight), cellWidth, cellHeight);
                    }
                }
            }
        }
    }
}
