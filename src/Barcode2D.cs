namespace BarcodeLib.Barcode
{
    using System.Drawing;
    using System.Text;
    using System.Text.RegularExpressions;
    using ZXing.Common;

    /// <summary>
    /// What the QR Code, Data Matrix and PDF417 classes share: the data, the margins, the text
    /// they encode and the way a symbol is drawn.
    /// </summary>
    public abstract class Barcode2D
    {
        /// <summary>
        /// ISO-8859-1 maps each byte to the character with the same code and back.
        /// </summary>
        internal static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        protected Barcode2D(int margin)
        {
            this.BinaryData = new byte[0];
            this.LeftMargin = this.RightMargin = this.TopMargin = this.BottomMargin = margin;
        }

        /// <summary>
        /// The text to encode when BinaryData is empty.
        /// </summary>
        public string Data { get; set; }

        /// <summary>
        /// The bytes to encode; when not empty they take the place of Data.
        /// </summary>
        public byte[] BinaryData { get; set; }

        /// <summary>
        /// The margins around the symbol, in pixels.
        /// </summary>
        public int LeftMargin { get; set; }

        public int RightMargin { get; set; }

        public int TopMargin { get; set; }

        public int BottomMargin { get; set; }

        /// <summary>
        /// The text to encode: BinaryData, a character a byte, when it is neither null nor empty,
        /// else Data, in which "~" and three digits stand for the character with that decimal code
        /// when processTilde is set. Null when there is nothing to encode.
        /// </summary>
        protected string Content(bool processTilde)
        {
            if (this.BinaryData != null && this.BinaryData.Length > 0)
            {
                return Latin1.GetString(this.BinaryData);
            }

            if (string.IsNullOrEmpty(this.Data))
            {
                return null;
            }

            return processTilde ? Regex.Replace(this.Data, "~([0-9]{3})", m => ((char)int.Parse(m.Groups[1].Value)).ToString()) : this.Data;
        }

        /// <summary>
        /// Paints the margins and the symbol white from (0, 0), then each dark module as a black
        /// cellWidth x cellHeight rectangle, the symbol's top left corner inside the margins.
        /// </summary>
        protected void Draw(Graphics g, BitMatrix symbol, int cellWidth, int cellHeight)
        {
            g.FillRectangle(Brushes.White, 0, 0, this.LeftMargin + (symbol.Width * cellWidth) + this.RightMargin, this.TopMargin + (symbol.Height * cellHeight) + this.BottomMargin);
            for (int y = 0; y < symbol.Height; y++)
            {
                for (int x = 0; x < symbol.Width; x++)
                {
                    if (symbol[x, y])
                    {
                        g.FillRectangle(Brushes.Black, this.LeftMargin + (x * cellWidth), this.TopMargin + (y * cellHeight), cellWidth, cellHeight);
                    }
                }
            }
        }
    }
}
