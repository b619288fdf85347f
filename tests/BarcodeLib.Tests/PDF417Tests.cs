/*
 * These tests place a PDF417 designer through the shared host, set its properties, and check two
 * things: the strings stored in CustomProperties, and the painted bitmap. Each painted bitmap is
 * decoded with ZXing and measured in modules and rows. The sizes rest on PDF417's fixed module
 * widths: a full row has a 17-module start pattern, two 17-module row indicators and an 18-module
 * stop pattern, which makes 69, plus 17 for each data column.
 */
namespace BarcodeLib.Tests
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using BarcodeLib.Barcode.PDF417;
    using Xunit;
    using ZXing;

    public class PDF417Tests
    {
        /// <summary>
        /// Paints the item and returns what the reader decodes with the symbol's size: its width
        /// in modules and its height in rows.
        /// </summary>
        private static KeyValuePair<Result, Size> PaintAndRead(PDF417ReportDesigner designer)
        {
            Bitmap bitmap = Host.Paint(designer);
            // Each module is BarWidth pixels wide and each row is BarWidth times BarRatio pixels
            // tall. Dividing the dark bounding box by those cell sizes gives the width in modules
            // and the height in rows.
            return new KeyValuePair<Result, Size>(Host.Decode(bitmap, BarcodeFormat.PDF_417), Host.Cells(bitmap, designer.BarWidth, designer.BarWidth * designer.BarRatio).Size);
        }

        [Fact]
        public void PlacingStoresEveryKeyWithItsDefault()
        {
            var expected = new Dictionary<string, string>
            {
                { "Data", string.Empty }, { "BinaryData", string.Empty }, { "Mode", "Auto" }, { "ECL", "Level2" }, { "Compact", "False" },
                { "ProcessTilde", "False" }, { "BarWidth", "2" }, { "BarRatio", "3" }, { "Rows", "0" }, { "Columns", "0" },
                { "LeftMargin", "6" }, { "RightMargin", "6" }, { "TopMargin", "6" }, { "BottomMargin", "6" },
            };
            Assert.Equal(expected, Host.Place<PDF417ReportDesigner>().CustomProperties);
        }

        [Fact]
        public void StoresAndPaintsDataInTheRowsAndColumnsSet()
        {
            var designer = Host.Place<PDF417ReportDesigner>();
            designer.Data = "Shipment 7 of 12, dock B";
            designer.Rows = 12;
            designer.Columns = 4;
            designer.BarRatio = 5;
            // Each property is stored as its invariant string under a key of its own name, before
            // anything is painted.
            Assert.Equal(new[] { "12", "4", "5" }, new[] { "Rows", "Columns", "BarRatio" }.Select(key => designer.CustomProperties[key]));
            var read = PaintAndRead(designer);
            Assert.Equal("Shipment 7 of 12, dock B", read.Key.Text);
            // Four data columns give 69 + 68 = 137 modules across, and the 12 rows set are painted
            // as 12 rows.
            Assert.Equal(new Size(69 + (17 * 4), 12), read.Value);
        }

        [Fact]
        public void CompactionsLevelsAndTildeDecode()
        {
            var designer = Host.Place<PDF417ReportDesigner>();
            designer.Data = "31415926535897932384626433832795028841971";
            designer.Mode = CompactionMode.Numeric;
            designer.ECL = ErrorCorrectionLevel.Level5;
            var read = PaintAndRead(designer);
            Assert.Equal(designer.Data, read.Key.Text);
            // Level5 comes back from the reader as the string "5".
            Assert.Equal("5", read.Key.ResultMetadata[ResultMetadataType.ERROR_CORRECTION_LEVEL]);

            designer.Mode = CompactionMode.Byte;
            designer.BinaryData = Enumerable.Range(0, 256).Select(b => (byte)b).ToArray();
            // Byte compaction carries all 256 byte values, and the reader returns each byte as the
            // char with the same code.
            Assert.Equal(new string(designer.BinaryData.Select(b => (char)b).ToArray()), PaintAndRead(designer).Key.Text);
            // Binary data is kept in the item as Base64 text. Setting it to null stores an empty
            // string rather than removing the key.
            Assert.Equal(System.Convert.ToBase64String(designer.BinaryData), designer.CustomProperties["BinaryData"]);
            designer.BinaryData = null;
            Assert.Equal(string.Empty, designer.CustomProperties["BinaryData"]);

            // A compact symbol one column wide is taller than wide: it must not be drawn turned.
            designer = Host.Place<PDF417ReportDesigner>();
            designer.Data = "A~029B~~1";
            designer.ProcessTilde = true;
            designer.Compact = true;
            designer.Columns = 1;
            designer.Rows = 60;
            read = PaintAndRead(designer);
            // The sequence ~029 is read as the character with code 29, while the tildes after B
            // come through unchanged.
            Assert.Equal("A\u001DB~~1", read.Key.Text);
            // A compact row drops the right indicator and shortens the stop pattern to one module:
            // 17 + 17 + 1 = 35, plus one 17-module column.
            Assert.Equal(new Size(35 + 17, 60), read.Value);

            // With only the rows fixed, the fewest columns that fit them are taken: the length, a
            // latch, 20 codewords of text and 8 of error correction fill 3 rows of 10.
            designer.Compact = false;
            designer.Columns = 0;
            designer.Rows = 3;
            // Lowercase letters pack two to a text codeword, so 40 of them take 20 codewords.
            designer.Data = new string('z', 40);
            Assert.Equal(new Size(69 + (17 * 10), 3), PaintAndRead(designer).Value);
        }

        [Fact]
        public void TooMuchDataThrowsAndNoDataDrawsNothing()
        {
            var designer = Host.Place<PDF417ReportDesigner>();
            // With the default empty Data nothing dark is painted, so the bounding box is empty.
            Assert.Equal(Rectangle.Empty, Host.Cells(Host.Paint(designer), 1, 1));

            designer.Data = new string('z', 40);
            designer.Rows = 3;
            designer.Columns = 3;
            // Fixing both 3 rows and 3 columns leaves only 9 codeword slots, fewer than this data
            // needs, so painting throws instead of enlarging the symbol.
            Assert.Throws<WriterException>(() => Host.Paint(designer));
        }
    }
}
