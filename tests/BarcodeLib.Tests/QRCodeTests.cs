/*
 * These tests place a QR Code designer, check the defaults it stores and the report item name it
 * registers, and then paint and decode symbols with ZXing. The reader's metadata is used to
 * confirm the version, error correction level, structured append header, FNC1 mode and ECI choice.
 * The last test checks that settings the data cannot satisfy throw from painting, and that empty
 * data paints nothing.
 */
namespace BarcodeLib.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using BarcodeLib.Barcode.QRCode;
    using Xunit;
    using ZXing;

    public class QRCodeTests
    {
        [Fact]
        public void PlacingStoresEveryKeyWithItsDefault()
        {
            var expected = new Dictionary<string, string>
            {
                { "Data", string.Empty }, { "BinaryData", string.Empty }, { "Encoding", "Auto" }, { "Version", "Auto" }, { "ECL", "M" },
                { "EnableStructuredAppend", "False" }, { "StructuredAppendCount", "1" }, { "StructuredAppendIndex", "1" }, { "FNC1Mode", "Disable" },
                { "ApplicationIndicator", "0" }, { "ECI", "0" }, { "ModuleSize", "3" },
                { "LeftMargin", "12" }, { "RightMargin", "12" }, { "TopMargin", "12" }, { "BottomMargin", "12" },
            };
            Assert.Equal(expected, Host.Place<QRCodeReportDesigner>().CustomProperties);
            // The designer's report item attribute must carry exactly this name, since the item is
            // found by it.
            Assert.Equal("QRCodeBarcodeControl", typeof(QRCodeReportDesigner).GetCustomAttributes(false).OfType<Microsoft.ReportDesigner.CustomReportItemAttribute>().Single().Name);
        }

        [Fact]
        public void PaintsDataAtTheVersionAndLevelSet()
        {
            var designer = Host.Place<QRCodeReportDesigner>();
            designer.Data = "Report 42";
            designer.ECL = ErrorCorrectionLevel.Q;
            designer.Version = QRCodeVersion.V5;
            Bitmap bitmap = Host.Paint(designer);
            Result result = Host.Decode(bitmap, BarcodeFormat.QR_CODE);
            Assert.Equal("Report 42", result.Text);
            Assert.Equal("Q", result.ResultMetadata[ResultMetadataType.ERROR_CORRECTION_LEVEL]);
            // Version 5 is 17 + 4 × 5 = 37 modules square. The 12-pixel margins at 3 pixels per
            // module put it 4 cells in from the corner.
            Assert.Equal(new Rectangle(4, 4, 37, 37), Host.Cells(bitmap, 3, 3));
        }

        [Fact]
        public void HeadersAndModesDecode()
        {
            var designer = Host.Place<QRCodeReportDesigner>();
            designer.Data = "PART";
            designer.EnableStructuredAppend = true;
            designer.StructuredAppendIndex = 2;
            designer.StructuredAppendCount = 3;
            Result result = Host.Decode(Host.Paint(designer), BarcodeFormat.QR_CODE);
            // The reader packs the zero-based position in the high nibble and the count minus one
            // in the low nibble. Index 2 of 3 becomes (1 << 4) | 2.
            Assert.Equal((1 << 4) | 2, result.ResultMetadata[ResultMetadataType.STRUCTURED_APPEND_SEQUENCE]);
            // The parity byte is the XOR of every data byte of the message.
            Assert.Equal('P' ^ 'A' ^ 'R' ^ 'T', result.ResultMetadata[ResultMetadataType.STRUCTURED_APPEND_PARITY]);

            designer = Host.Place<QRCodeReportDesigner>();
            designer.Data = "01095011010209171719050810ABCD1234";
            designer.FNC1Mode = QRCodeFNC1Mode.FirstPosition;
            result = Host.Decode(Host.Paint(designer), BarcodeFormat.QR_CODE);
            // The AIM identifier ]Q3 marks a symbol with FNC1 in the first position, which is the
            // GS1 form.
            Assert.Equal("]Q3", result.ResultMetadata[ResultMetadataType.SYMBOLOGY_IDENTIFIER]);

            designer = Host.Place<QRCodeReportDesigner>();
            designer.Data = "Привет, € мир";
            // ECI 26 is UTF-8, so the Cyrillic letters and the euro sign survive the round trip.
            designer.ECI = 26;
            Assert.Equal("Привет, € мир", Host.Decode(Host.Paint(designer), BarcodeFormat.QR_CODE).Text);

            // Without ECI, Byte mode would write these in ISO-8859-1 and lose them.
            designer = Host.Place<QRCodeReportDesigner>();
            // With all settings at their defaults, the encoder must choose a mode or ECI that
            // keeps these characters.
            designer.Data = "日本語の点検";
            Assert.Equal("日本語の点検", Host.Decode(Host.Paint(designer), BarcodeFormat.QR_CODE).Text);

            // 41 digits fit version 1 at level L only in Numeric mode.
            designer = Host.Place<QRCodeReportDesigner>();
            designer.Data = string.Concat(Enumerable.Repeat("0123456789", 4)) + "9";
            designer.Encoding = QRCodeEncoding.Numeric;
            designer.Version = QRCodeVersion.V1;
            designer.ECL = ErrorCorrectionLevel.L;
            Assert.Equal(designer.Data, Host.Decode(Host.Paint(designer), BarcodeFormat.QR_CODE).Text);
        }

        [Fact]
        public void BadSettingsThrowAndNoDataDrawsNothing()
        {
            var designer = Host.Place<QRCodeReportDesigner>();
            // Setting BinaryData to null with empty Data still leaves nothing to draw.
            designer.BinaryData = null;
            Assert.Equal(Rectangle.Empty, Host.Cells(Host.Paint(designer), 1, 1));

            designer.Data = "12A";
            // Numeric mode accepts only digits, so the letter A makes painting throw
            // ArgumentException.
            designer.Encoding = QRCodeEncoding.Numeric;
            Assert.Throws<ArgumentException>(() => Host.Paint(designer));

            designer.Data = new string('x', 100);
            designer.Encoding = QRCodeEncoding.Auto;
            // Version 3 holds at most 53 bytes even at level L, so 100 bytes cannot fit at the
            // fixed version and painting throws.
            designer.Version = QRCodeVersion.V3;
            Assert.Throws<ArgumentException>(() => Host.Paint(designer));
        }
    }
}
