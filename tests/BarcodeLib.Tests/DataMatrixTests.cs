/*
 * Checks the Data Matrix report item through the Host helper: placing it stores every property
 * with its default, a set property is stored as text, and painting gives a symbol that decodes
 * back to the data. The first raw codeword shows which encodation the encoder started in. The
 * tests also cover the Base64 form of BinaryData, tilde escapes, an empty item and data too long
 * for a fixed format.
 */
namespace BarcodeLib.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using BarcodeLib.Barcode.DataMatrix;
    using Xunit;
    using ZXing;

    public class DataMatrixTests
    {
        [Fact]
        public void PlacingStoresEveryKeyWithItsDefault()
        {
            var expected = new Dictionary<string, string>
            {
                { "Data", string.Empty }, { "BinaryData", string.Empty }, { "Encoding", "Auto" }, { "Format", "Auto" }, { "ProcessTilde", "False" },
                { "ModuleSize", "3" }, { "LeftMargin", "6" }, { "RightMargin", "6" }, { "TopMargin", "6" }, { "BottomMargin", "6" },
            };
            // The margins are 6 and ModuleSize is 3 because the DataMatrix constructor sets them;
            // Data and BinaryData are stored as empty text.
            Assert.Equal(expected, Host.Place<DataMatrixReportDesigner>().CustomProperties);
        }

        [Fact]
        public void StoresAndPaintsDataAtTheFormatSet()
        {
            var designer = Host.Place<DataMatrixReportDesigner>();
            designer.Data = "Invoice 2026-118";
            designer.Format = DataMatrixFormat.Format_32X32;
            designer.ModuleSize = 4;
            Assert.Equal("Invoice 2026-118", designer.CustomProperties["Data"]);
            Assert.Equal("Format_32X32", designer.CustomProperties["Format"]);
            Assert.Equal("4", designer.CustomProperties["ModuleSize"]);
            Bitmap bitmap = Host.Paint(designer);
            Assert.Equal("Invoice 2026-118", Host.Decode(bitmap, BarcodeFormat.DATA_MATRIX).Text);
            // Format_32X32 sets both sides of the symbol to 32 modules, so at ModuleSize 4 the
            // test expects 32 by 32 cells.
            Assert.Equal(new Size(32, 32), Host.Cells(bitmap, 4, 4).Size);
        }

        [Fact]
        public void EncodationsAndTildeDecode()
        {
            // The first data codeword tells the encodation: 231 latches to Base256, 230 to C40, 239 to Text.
            var designer = Host.Place<DataMatrixReportDesigner>();
            designer.BinaryData = new byte[] { 0, 7, 200, 255, 65 };
            designer.Encoding = DataMatrixEncoding.Base256;
            Result result = Host.Decode(Host.Paint(designer), BarcodeFormat.DATA_MATRIX);
            Assert.Equal(231, result.RawBytes[0]);
            Assert.Equal("\0\a\u00C8\u00FFA", result.Text);
            // The stored form is Base64: bytes 0, 7 and 200 give AAfI, and bytes 255 and 65 give
            // /0E=.
            Assert.Equal("AAfI/0E=", designer.CustomProperties["BinaryData"]);

            designer.BinaryData = null;
            // A null BinaryData is stored as empty text, and Content then falls back to Data.
            Assert.Equal(string.Empty, designer.CustomProperties["BinaryData"]);
            designer.Data = "ABC123XYZ";
            designer.Encoding = DataMatrixEncoding.C40;
            result = Host.Decode(Host.Paint(designer), BarcodeFormat.DATA_MATRIX);
            Assert.Equal(new object[] { 230, "ABC123XYZ" }, new object[] { (int)result.RawBytes[0], result.Text });

            designer.Data = "abc~029def";
            designer.Encoding = DataMatrixEncoding.Text;
            designer.ProcessTilde = true;
            result = Host.Decode(Host.Paint(designer), BarcodeFormat.DATA_MATRIX);
            Assert.Equal(new object[] { 239, "abc\u001Ddef" }, new object[] { (int)result.RawBytes[0], result.Text });
        }

        [Fact]
        public void TooMuchDataThrowsAndNoDataDrawsNothing()
        {
            var designer = Host.Place<DataMatrixReportDesigner>();
            // With neither Data nor BinaryData set, drawBarcode returns before drawing anything,
            // so no cells are found.
            Assert.Equal(Rectangle.Empty, Host.Cells(Host.Paint(designer), 1, 1));

            designer.Data = string.Concat(Enumerable.Repeat("abcdefghij", 3));
            designer.Format = DataMatrixFormat.Format_10X10;
            // Thirty characters do not fit the 10 by 10 size, which Format_10X10 sets as both the
            // smallest and the largest, so painting throws.
            Assert.Throws<ArgumentException>(() => Host.Paint(designer));
        }
    }
}
