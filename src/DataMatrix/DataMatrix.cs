namespace BarcodeLib.Barcode.DataMatrix
{
    using System.Collections.Generic;
    using System.Drawing;
    using ZXing;
    using ZXing.Common;
    using ZXing.Datamatrix;
    using ZXing.Datamatrix.Encoder;

    /// <summary>
    /// A Data Matrix (ECC 200) symbol: its settings, and its drawing.
    /// </summary>
    public class DataMatrix : Barcode2D
    {
        public DataMatrix()
            : base(6)
        {
            this.ModuleSize = 3;
        }

        public DataMatrixEncoding Encoding { get; set; }

        public DataMatrixFormat Format { get; set; }

        /// <summary>
        /// Whether "~" and three digits in Data stand for the character with that decimal code.
        /// </summary>
        public bool ProcessTilde { get; set; }

        /// <summary>
        /// A module's width and height in pixels.
        /// </summary>
        public int ModuleSize { get; set; }

        /// <summary>
        /// Draws the symbol with its margins from (0, 0); nothing when there is nothing to encode.
        /// Data that does not fit a fixed Format throws ArgumentException.
        /// </summary>
        public void drawBarcode(Graphics g)
        {
            string text = this.Content(this.ProcessTilde);
            if (text == null)
            {
                return;
            }

            var hints = new Dictionary<EncodeHintType, object> { { EncodeHintType.MARGIN, 0 } };
            if (this.Encoding != DataMatrixEncoding.Auto)
            {
                // The enum follows ZXing's Encodation values, ASCII = 0, one place on.
                hints[EncodeHintType.DATA_MATRIX_DEFAULT_ENCODATION] = (int)this.Encoding - 1;
            }

            if (this.Format == DataMatrixFormat.Auto)
            {
                hints[EncodeHintType.DATA_MATRIX_SHAPE] = SymbolShapeHint.FORCE_SQUARE;
            }
            else
            {
                // "Format_12X26" is 12 rows by 26 columns.
                string[] size = this.Format.ToString().Substring("Format_".Length).Split('X');
                hints[EncodeHintType.MIN_SIZE] = hints[EncodeHintType.MAX_SIZE] = new Dimension(int.Parse(size[1]), int.Parse(size[0]));
            }

            BitMatrix symbol = new DataMatrixWriter().encode(text, BarcodeFormat.DATA_MATRIX, 0, 0, hints);
            this.Draw(g, symbol, this.ModuleSize, this.ModuleSize);
        }
    }
}
