namespace BarcodeLib.Barcode.PDF417
{
    /// <summary>
    /// How PDF417 compacts the data into codewords; Auto mixes the three as the data suits.
    /// </summary>
    public enum CompactionMode
    {
        Auto,
        Text,
        Byte,
        Numeric
    }

    /// <summary>
    /// PDF417's error correction level: level n adds 2^(n+1) error correction codewords.
    /// </summary>
    public enum ErrorCorrectionLevel
    {
        Level0,
        Level1,
        Level2,
        Level3,
        Level4,
        Level5,
        Level6,
        Level7,
        Level8
    }
}
