namespace BarcodeLib.Barcode.QRCode
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using ZXing.Common;
    using ZXing.Common.ReedSolomon;
    using ZXing.QrCode.Internal;
    using ZXingLevel = ZXing.QrCode.Internal.ErrorCorrectionLevel;
    using ZXingVersion = ZXing.QrCode.Internal.Version;

    /// <summary>
    /// A QR Code (model 2) symbol: its settings, and its drawing. The bit stream is built here, as
    /// ZXing's own QR writer writes no structured append, no FNC1 in second position and no mode
    /// of the caller's choice.
    /// </summary>
    public class QRCode : Barcode2D
    {
        private static readonly ZXingLevel[] Levels = { ZXingLevel.L, ZXingLevel.M, ZXingLevel.Q, ZXingLevel.H };

        /// <summary>
        /// The modes in the order of QRCodeEncoding.
        /// </summary>
        private static readonly Mode[] Modes = { null, Mode.NUMERIC, Mode.ALPHANUMERIC, Mode.BYTE, Mode.KANJI };

        private static readonly System.Text.Encoding ShiftJIS = System.Text.Encoding.GetEncoding("Shift_JIS");

        public QRCode()
            : base(12)
        {
            this.ECL = ErrorCorrectionLevel.M;
            this.StructuredAppendCount = 1;
            this.StructuredAppendIndex = 1;
            this.ModuleSize = 3;
        }

        public QRCodeEncoding Encoding { get; set; }

        public QRCodeVersion Version { get; set; }

        public ErrorCorrectionLevel ECL { get; set; }

        public bool EnableStructuredAppend { get; set; }

        /// <summary>
        /// The number of symbols in the structured append, 1 to 16.
        /// </summary>
        public int StructuredAppendCount { get; set; }

        /// <summary>
        /// This symbol's place in the structured append, counted from 1.
        /// </summary>
        public int StructuredAppendIndex { get; set; }

        public QRCodeFNC1Mode FNC1Mode { get; set; }

        /// <summary>
        /// Follows FNC1 in second position.
        /// </summary>
        public byte ApplicationIndicator { get; set; }

        /// <summary>
        /// The Extended Channel Interpretation designator; 0 writes none.
        /// </summary>
        public int ECI { get; set; }

        /// <summary>
        /// A module's width and height in pixels.
        /// </summary>
        public int ModuleSize { get; set; }

        /// <summary>
        /// Draws the symbol with its margins from (0, 0); nothing when there is nothing to encode.
        /// A character that the chosen Encoding cannot hold, or data too long for the Version,
        /// throws ArgumentException.
        /// </summary>
        public void drawBarcode(Graphics g)
        {
            QRCodeEncoding encoding = QRCodeEncoding.Byte;
            byte[] bytes = this.BinaryData ?? new byte[0];
            if (bytes.Length == 0)
            {
                if (string.IsNullOrEmpty(this.Data))
                {
                    return;
                }

                // The smallest mode that holds every character: Kanji holds only Shift_JIS
                // double-byte characters, which ZXing's chooseMode leaves to Byte.
                byte[] kanji = ShiftJIS.GetBytes(this.Data);
                QRCodeEncoding smallest = (QRCodeEncoding)Array.IndexOf(Modes, Encoder.chooseMode(this.Data));
                if (smallest == QRCodeEncoding.Byte && kanji.Length == 2 * this.Data.Length && ShiftJIS.GetString(kanji) == this.Data
                    && kanji.Where((b, i) => i % 2 == 0).All(b => (b >= 0x81 && b <= 0x9F) || (b >= 0xE0 && b <= 0xEB)))
                {
                    smallest = QRCodeEncoding.Kanji;
                }

                encoding = this.Encoding == QRCodeEncoding.Auto ? smallest : this.Encoding;
                if (encoding != smallest && encoding != QRCodeEncoding.Byte && !(encoding == QRCodeEncoding.AlphaNumeric && smallest == QRCodeEncoding.Numeric))
                {
                    throw new ArgumentException("QR Code " + encoding + " mode cannot hold the data: " + this.Data);
                }

                CharacterSetECI charset = this.ECI > 0 ? CharacterSetECI.getCharacterSetECIByValue(this.ECI) : null;
                bytes = encoding == QRCodeEncoding.Kanji ? kanji : (charset != null ? charset.Encoding : Latin1).GetBytes(this.Data);
            }

            Mode mode = Modes[(int)encoding];
            BitArray stream = this.Header(bytes, mode);
            BitArray data = Segment(bytes, mode);
            int count = mode == Mode.KANJI ? bytes.Length / 2 : bytes.Length;

            ZXingLevel level = Levels[(int)this.ECL];
            ZXingVersion version;
            int capacity;
            for (int number = this.Version == QRCodeVersion.Auto ? 1 : (int)this.Version; ; number++)
            {
                version = ZXingVersion.getVersionForNumber(number);
                capacity = version.TotalCodewords - version.getECBlocksForLevel(level).TotalECCodewords;
                if (stream.Size + mode.getCharacterCountBits(version) + data.Size <= capacity * 8)
                {
                    break;
                }

                if (this.Version != QRCodeVersion.Auto || number == 40)
                {
                    throw new ArgumentException("The data does not fit QR Code version " + number + " at level " + this.ECL);
                }
            }

            stream.appendBits(count, mode.getCharacterCountBits(version));
            stream.appendBitArray(data);
            stream.appendBits(0, Math.Min(4, (capacity * 8) - stream.Size));
            stream.appendBits(0, (8 - (stream.Size % 8)) % 8);
            for (int pad = 0xEC; stream.SizeInBytes < capacity; pad ^= 0xEC ^ 0x11)
            {
                stream.appendBits(pad, 8);
            }

            BitArray codewords = Interleave(stream, version.getECBlocksForLevel(level));
            ByteMatrix best = null;
            int lowest = int.MaxValue;
            for (int mask = 0; mask < 8; mask++)
            {
                var matrix = new ByteMatrix(version.DimensionForVersion, version.DimensionForVersion);
                MatrixUtil.buildMatrix(codewords, level, version, mask, matrix);
                int penalty = MaskUtil.applyMaskPenaltyRule1(matrix) + MaskUtil.applyMaskPenaltyRule2(matrix) + MaskUtil.applyMaskPenaltyRule3(matrix) + MaskUtil.applyMaskPenaltyRule4(matrix);
                if (penalty < lowest)
                {
                    best = matrix;
                    lowest = penalty;
                }
            }

            var symbol = new BitMatrix(best.Width);
            symbol.flipWhen((x, y) => best[x, y] == 1);
            this.Draw(g, symbol, this.ModuleSize, this.ModuleSize);
        }

        /// <summary>
        /// The structured append, ECI and FNC1 headers that the settings ask for, then the mode
        /// indicator of the data segment.
        /// </summary>
        private BitArray Header(byte[] bytes, Mode mode)
        {
            var header = new BitArray();
            if (this.EnableStructuredAppend)
            {
                header.appendBits(Mode.STRUCTURED_APPEND.Bits, 4);
                header.appendBits(this.StructuredAppendIndex - 1, 4);
                header.appendBits(this.StructuredAppendCount - 1, 4);
                header.appendBits(bytes.Aggregate(0, (parity, b) => parity ^ b), 8);
            }

            if (this.ECI > 0)
            {
                header.appendBits(Mode.ECI.Bits, 4);
                if (this.ECI < 128)
                {
                    header.appendBits(this.ECI, 8);
                }
                else if (this.ECI < 16384)
                {
                    header.appendBits(0x8000 | this.ECI, 16);
                }
                else
                {
                    header.appendBits(0xC00000 | this.ECI, 24);
                }
            }

            if (this.FNC1Mode == QRCodeFNC1Mode.FirstPosition)
            {
                header.appendBits(Mode.FNC1_FIRST_POSITION.Bits, 4);
            }
            else if (this.FNC1Mode == QRCodeFNC1Mode.SecondPostion)
            {
                header.appendBits(Mode.FNC1_SECOND_POSITION.Bits, 4);
                header.appendBits(this.ApplicationIndicator, 8);
            }

            header.appendBits(mode.Bits, 4);
            return header;
        }

        /// <summary>
        /// The data bits of one segment in the given mode, without its character count.
        /// </summary>
        private static BitArray Segment(byte[] bytes, Mode mode)
        {
            const string AlphaNumericTable = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ $%*+-./:";
            var bits = new BitArray();
            for (int i = 0; i < bytes.Length; i++)
            {
                if (mode == Mode.NUMERIC)
                {
                    // Three digits in 10 bits, a last two in 7, a last one in 4.
                    int digits = Math.Min(3, bytes.Length - i);
                    bits.appendBits(int.Parse(Latin1.GetString(bytes, i, digits)), (digits * 3) + 1);
                    i += digits - 1;
                }
                else if (mode == Mode.ALPHANUMERIC)
                {
                    int value = AlphaNumericTable.IndexOf((char)bytes[i]);
                    if (i + 1 < bytes.Length)
                    {
                        bits.appendBits((value * 45) + AlphaNumericTable.IndexOf((char)bytes[++i]), 11);
                    }
                    else
                    {
                        bits.appendBits(value, 6);
                    }
                }
                else if (mode == Mode.KANJI)
                {
                    int code = (bytes[i] << 8) | bytes[++i];
                    code -= code < 0xE040 ? 0x8140 : 0xC140;
                    bits.appendBits(((code >> 8) * 0xC0) + (code & 0xFF), 13);
                }
                else
                {
                    bits.appendBits(bytes[i], 8);
                }
            }

            return bits;
        }

        /// <summary>
        /// Splits the data codewords into the version's blocks, adds each block's Reed-Solomon
        /// codewords, and interleaves the data codewords of all blocks, then their error
        /// correction codewords.
        /// </summary>
        private static BitArray Interleave(BitArray stream, ZXingVersion.ECBlocks ecBlocks)
        {
            int ecCount = ecBlocks.ECCodewordsPerBlock;
            var blocks = new List<int[]>();
            int offset = 0;
            foreach (ZXingVersion.ECB ecb in ecBlocks.getECBlocks())
            {
                for (int i = 0; i < ecb.Count; i++)
                {
                    var codewords = new byte[ecb.DataCodewords];
                    stream.toBytes(offset * 8, codewords, 0, ecb.DataCodewords);
                    offset += ecb.DataCodewords;
                    int[] block = codewords.Select(b => (int)b).Concat(new int[ecCount]).ToArray();
                    new ReedSolomonEncoder(GenericGF.QR_CODE_FIELD_256).encode(block, ecCount);
                    blocks.Add(block);
                }
            }

            var result = new BitArray();
            for (int i = 0; i < blocks.Max(b => b.Length) - ecCount; i++)
            {
                foreach (int[] block in blocks.Where(b => i < b.Length - ecCount))
                {
                    result.appendBits(block[i], 8);
                }
            }

            for (int i = 0; i < ecCount; i++)
            {
                foreach (int[] block in blocks)
                {
                    result.appendBits(block[block.Length - ecCount + i], 8);
                }
            }

            return result;
        }
    }
}
