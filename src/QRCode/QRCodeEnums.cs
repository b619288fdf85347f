namespace BarcodeLib.Barcode.QRCode
{
    /// <summary>
    /// The mode the data is encoded in; Auto takes the smallest that holds every character.
    /// </summary>
    public enum QRCodeEncoding
    {
        Auto,
        Numeric,
        AlphaNumeric,
        Byte,
        Kanji
    }

    /// <summary>
    /// The symbol's version, V1 (21 x 21 modules) to V40 (177 x 177); Auto takes the smallest that
    /// holds the data.
    /// </summary>
    public enum QRCodeVersion
    {
        Auto,
        V1 = 1,
        V2,
        V3,
        V4,
        V5,
        V6,
        V7,
        V8,
        V9,
        V10,
        V11,
        V12,
        V13,
        V14,
        V15,
        V16,
        V17,
        V18,
        V19,
        V20,
        V21,
        V22,
        V23,
        V24,
        V25,
        V26,
        V27,
        V28,
        V29,
        V30,
        V31,
        V32,
        V33,
        V34,
        V35,
        V36,
        V37,
        V38,
        V39,
        V40
    }

    /// <summary>
    /// The error correction level: L recovers about 7% of the codewords, M 15%, Q 25%, H 30%.
    /// </summary>
    public enum ErrorCorrectionLevel
    {
        L,
        M,
        Q,
        H
    }

    /// <summary>
    /// Whether the data is marked as GS1 (FNC1 in first position) or as following an industry's
    /// rules named by the ApplicationIndicator (FNC1 in second position).
    /// </summary>
    public enum QRCodeFNC1Mode
    {
        Disable,
        FirstPosition,
        SecondPostion
    }
}
