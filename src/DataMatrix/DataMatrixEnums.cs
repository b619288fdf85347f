namespace BarcodeLib.Barcode.DataMatrix
{
    /// <summary>
    /// The encodation that a Data Matrix symbol's data starts in; Auto lets the encoder choose.
    /// </summary>
    public enum DataMatrixEncoding
    {
        Auto,
        ASCII,
        C40,
        Text,
        X12,
        Edifact,
        Base256
    }

    /// <summary>
    /// An ECC 200 symbol size, rows X columns; Auto takes the smallest square one that holds the data.
    /// </summary>
    public enum DataMatrixFormat
    {
        Auto,
        Format_10X10,
        Format_12X12,
        Format_14X14,
        Format_16X16,
        Format_18X18,
        Format_20X20,
        Format_22X22,
        Format_24X24,
        Format_26X26,
        Format_32X32,
        Format_36X36,
        Format_40X40,
        Format_44X44,
        Format_48X48,
        Format_52X52,
        Format_64X64,
        Format_72X72,
        Format_80X80,
        Format_88X88,
        Format_96X96,
        Format_104X104,
        Format_120X120,
        Format_132X132,
        Format_144X144,
        Format_8X18,
        Format_8X32,
        Format_12X26,
        Format_12X36,
        Format_16X36,
        Format_16X48
    }
}
