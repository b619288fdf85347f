namespace BarcodeLib.Barcode.PDF417
{
    using System.Collections.Generic;
    using System.Drawing;
    using ZXing;
    using ZXing.Common;
    using ZXing.PDF417;
    using ZXing.PDF417.Internal;

    /// <summary>
    /// A PDF417 symbol: its settings, and its drawing.
    /// </summary>
    public class PDF417 : Barcode2D
    {
        public PDF417()
            : base(6)
        {
            this.ECL = ErrorCorrectionLevel.Level2;
            this.BarWidth = 2;
            this.BarRatio = 3;
        }

        public CompactionMode Mode { get; set; }

        public ErrorCorrectionLevel ECL { get; set; }

        /// <summary>
        /// Whether the symbol is compact (truncated) PDF417.
        /// </summary>
        public bool Compact { get; set; }

        /// <summary>
        /// Whether "~" and three digits in Data stand for the character with that decimal code.
        /// </summary>
        public bool ProcessTilde { get; set; }

        /// <summary>
        /// A module's width in pixels.
        /// </summary>
        public int BarWidth { get; set; }

        /// <summary>
        /// A row's height in module widths.
        /// </summary>
        public int BarRatio { get; set; }

        /// <summary>
        /// The number of rows; 0 lets the encoder choose.
        /// </summary>
        public int Rows { get; set; }

        /// <summary>
        /// The number of data columns; 0 lets the encoder choose.
        /// </summary>
        public int Columns { get; set; }

        /// <summary>
        /// Draws the symbol with its margins from (0, 0); nothing when there is nothing to encode.
        /// Data that does not fit the Rows and Columns set throws WriterException.
        /// </summary>
        public void drawBarcode(Graphics g)
        {
            string text = this.Content(this.ProcessTilde);
            if (text == null)
            {
                return;
            }

            // Rows one cell high: Draw makes them BarRatio modules high, which ZXing's aspect
            // ratio hint allows only up to 4.
            var hints = new Dictionary<EncodeHintType, object>
            {
                { EncodeHintType.MARGIN, 0 },
                { EncodeHintType.PDF417_ASPECT_RATIO, 1 },
                { EncodeHintType.PDF417_COMPACT, this.Compact },
                { EncodeHintType.PDF417_COMPACTION, (Compaction)this.Mode },
                { EncodeHintType.ERROR_CORRECTION, (int)this.ECL },
            };
            int minColumns = this.Columns > 0 ? this.Columns : 1;
            int maxColumns = this.Columns > 0 ? this.Columns : 30;
            BitMatrix symbol = null;
            if (this.Rows > 0)
            {
                // ZXing takes the rows that the columns need, so with the rows fixed the fewest
                // columns that fit them are searched for.
                for (int columns = minColumns; symbol == null; columns++)
                {
                    hints[EncodeHintType.PDF417_DIMENSIONS] = new Dimensions(columns, columns, this.Rows, this.Rows);
                    try
                    {
                        symbol = new PDF417Writer().encode(text, BarcodeFormat.PDF_417, 0, 0, hints);
                    }
                    catch (WriterException) when (columns < maxColumns)
                    {
                    }
                }
            }
            else
            {
                hints[EncodeHintType.PDF417_DIMENSIONS] = new Dimensions(minColumns, maxColumns, 3, 90);
                symbol = new PDF417Writer().encode(text, BarcodeFormat.PDF_417, 0, 0, hints);
            }

            // ZXing turns a symbol that is taller than wide a quarter round, its start pattern's
            // first bar then lying along row 0.
            if (symbol.getRow(0, null).isRange(0, symbol.Width, true))
            {
                symbol.rotate(270);
            }

            this.Draw(g, symbol, this.BarWidth, this.BarWidth * this.BarRatio);
        }
    }
}
