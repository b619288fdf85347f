/*
 * Gives the report designer a QR Code barcode item whose settings are edited as properties. A
 * single QRCode object holds the live settings: getters read it, setters write only to it, and
 * OnPaint draws from it. InitializeNewComponent is the one method here that writes
 * CustomProperties: it swaps in a fresh QRCode and stores all sixteen of its default settings as
 * strings. After that, changes made through these setters show up in painting but are not copied
 * into CustomProperties.
 */
namespace BarcodeLib.Barcode.QRCode
{
    using Microsoft.ReportDesigner;
    using Microsoft.ReportingServices.Interfaces;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The CustomReportItem name links this designer to the QRCodeBarcodeControl item type, and
    /// ToolboxBitmap takes logo.bmp from the resources embedded beside this type.
    /// </summary>
    [LocalizedName("QRCodeBarcodeControl"), CustomReportItem("QRCodeBarcodeControl"), ToolboxBitmap(typeof(QRCodeReportDesigner), "logo.bmp")]
    public class QRCodeReportDesigner : CustomReportItemDesigner
    {
        /// <summary>
        /// Live QR Code settings read by every getter and by OnPaint; it is also set here, so
        /// painting works before InitializeNewComponent runs.
        /// </summary>
        private QRCode qrcode = new QRCode();

		public override void InitializeNewComponent()
		{
			// A fresh instance comes first, so the strings written below are the defaults of the
			// object that will be drawn.
			this.qrcode = new QRCode();
			// A null Data is stored as "" because concatenating null with "" yields an empty
			// string.
			this.SetCustomProperty(base.CustomProperties, "Data", this.qrcode.Data + "");
			// Stored as Base64 text; the two bytes {0xFF, 0x00} give "/wA=".
			this.SetCustomProperty(base.CustomProperties, "BinaryData", Convert.ToBase64String(this.qrcode.BinaryData));
			this.SetCustomProperty(base.CustomProperties, "Encoding", this.qrcode.Encoding.ToString());
			this.SetCustomProperty(base.CustomProperties, "Version", this.qrcode.Version.ToString());
			this.SetCustomProperty(base.CustomProperties, "ECL", this.qrcode.ECL.ToString());
			// The structured-append flag, count and index are stored as separate entries, with no
			// check between them here.
			this.SetCustomProperty(base.CustomProperties, "EnableStructuredAppend", this.qrcode.EnableStructuredAppend.ToString());
			this.SetCustomProperty(base.CustomProperties, "StructuredAppendCount", this.qrcode.StructuredAppendCount.ToString());
			this.SetCustomProperty(base.CustomProperties, "StructuredAppendIndex", this.qrcode.StructuredAppendIndex.ToString());
			this.SetCustomProperty(base.CustomProperties, "FNC1Mode", this.qrcode.FNC1Mode.ToString());
			// ApplicationIndicator is a byte, so its text is 0 to 255, and it is stored whatever
			// FNC1Mode is.
			this.SetCustomProperty(base.CustomProperties, "ApplicationIndicator", this.qrcode.ApplicationIndicator.ToString());
			// ECI is stored as plain decimal text; 26 becomes "26".
			this.SetCustomProperty(base.CustomProperties, "ECI", this.qrcode.ECI.ToString());
			this.SetCustomProperty(base.CustomProperties, "ModuleSize", this.qrcode.ModuleSize.ToString());
			this.SetCustomProperty(base.CustomProperties, "LeftMargin", this.qrcode.LeftMargin.ToString());
			this.SetCustomProperty(base.CustomProperties, "RightMargin", this.qrcode.RightMargin.ToString());
			this.SetCustomProperty(base.CustomProperties, "TopMargin", this.qrcode.TopMargin.ToString());
			this.SetCustomProperty(base.CustomProperties, "BottomMargin", this.qrcode.BottomMargin.ToString());
		}

		/// <summary>
		/// Draws from the live object, which is where every setter writes, so edits are seen on the
		/// next paint.
		/// </summary>
		public override void OnPaint(PaintEventArgs e)
		{
			this.qrcode.drawBarcode(e.Graphics);
		}

        /// <summary>
        /// Add-or-replace write into the custom property dictionary; in this class it is called
        /// only from InitializeNewComponent.
        /// </summary>
        private void SetCustomProperty(System.Collections.Generic.Dictionary<string, string> properties, string key, string value)
        {
            if (!properties.ContainsKey(key))
            {
                properties.Add(key, value);
            }
            else
            {
                properties[key] = value;
            }
        }

        /// <summary>
        /// Each property here passes straight through to the QRCode object: the getter reads it and
        /// the setter assigns it, with no write to CustomProperties.
        /// </summary>
        [Category("Compulsory"), Description("Barcode Data to Encode")]
        public string Data
        {
            get
            {
                return this.qrcode.Data;
            }
            set
            {
                this.qrcode.Data = value;
            }
        }

        [Description("QRCode Binary Data to Encode"), Category("Compulsory")]
        public byte[] BinaryData
        {
            get
            {
                return this.qrcode.BinaryData;
            }
            set
            {
                // A null array is accepted here and handed to QRCode as is; no Base64 conversion
                // happens on this path.
                this.qrcode.BinaryData = value;
            }
        }

        [Category("Compulsory"), Description("QRCode Encoding")]
        public QRCodeEncoding Encoding
        {
            get
            {
                return this.qrcode.Encoding;
            }
            set
            {
                this.qrcode.Encoding = value;
            }
        }

        [Description("QRCode Symbology Size"), Category("Compulsory")]
        public QRCodeVersion Version
        {
            get
            {
                return this.qrcode.Version;
            }
            set
            {
                this.qrcode.Version = value;
            }
        }

        [Description("QRCode Error Correction Level"), Category("Compulsory")]
        public ErrorCorrectionLevel ECL
        {
            get
            {
                return this.qrcode.ECL;
            }
            set
            {
                this.qrcode.ECL = value;
            }
        }

        [Category("Compulsory"), Description("QRCode Structured Append")]
        public bool EnableStructuredAppend
        {
            get
            {
                return this.qrcode.EnableStructuredAppend;
            }
            set
            {
                this.qrcode.EnableStructuredAppend = value;
            }
        }

        [Category("Compulsory"), Description("QRCode Structured Append Count")]
        public int StructuredAppendCount
        {
            get
            {
                return this.qrcode.StructuredAppendCount;
            }
            set
            {
                this.qrcode.StructuredAppendCount = value;
            }
        }

        /// <summary>
        /// The value is assigned without being compared to StructuredAppendCount; any check is left
        /// to QRCode.
        /// </summary>
        [Description("QRCode Structured Append Index. Start from 1."), Category("Compulsory")]
        public int StructuredAppendIndex
        {
            get
            {
                return this.qrcode.StructuredAppendIndex;
            }
            set
            {
                this.qrcode.StructuredAppendIndex = value;
            }
        }

        [Category("Compulsory"), Description("QRCode FNC1 Mode")]
        public QRCodeFNC1Mode FNC1Mode
        {
            get
            {
                return this.qrcode.FNC1Mode;
            }
            set
            {
                this.qrcode.FNC1Mode = value;
            }
        }

        /// <summary>
        /// The value is assigned whatever the current FNC1Mode is; this setter does not check the
        /// pairing the description states.
        /// </summary>
        [Category("Compulsory"), Description("QRCode Application Indicator. It is only valid when FNC1Mode is QRCodeFNC1Mode.SecondPostion")]
        public byte ApplicationIndicator
        {
            get
            {
                return this.qrcode.ApplicationIndicator;
            }
            set
            {
                this.qrcode.ApplicationIndicator = value;
            }
        }

        [Description("QRCode Extended Channel Interpretations"), Category("Compulsory")]
        public int ECI
        {
            get
            {
                return this.qrcode.ECI;
            }
            set
            {
                this.qrcode.ECI = value;
            }
        }

        [Description("QRCode Bar Cell Width and Height"), Category("Image Style")]
        public int ModuleSize
        {
            get
            {
                return this.qrcode.ModuleSize;
            }
            set
            {
                // ModuleSize and the four margins below are plain ints passed to QRCode unchanged;
                // none of these setters makes a range check.
                this.qrcode.ModuleSize = value;
            }
        }

        [Category("Image Style"), Description("QRCode Image Left Margin in Pixel")]
        public int LeftMargin
        {
            get
            {
                return this.qrcode.LeftMargin;
            }
            set
            {
                this.qrcode.LeftMargin = value;
            }
        }

        [Description("QRCode Image Right Margin in Pixel"), Category("Image Style")]
        public int RightMargin
        {
            get
            {
                return this.qrcode.RightMargin;
            }
            set
            {
                this.qrcode.RightMargin = value;
            }
        }

        [Category("Image Style"), Description("QRCode Image Top Margin in Pixel")]
        public int TopMargin
        {
            get
            {
                return this.qrcode.TopMargin;
            }
            set
            {
                this.qrcode.TopMargin = value;
            }
        }

        [Category("Image Style"), Description("QRCode Image Bottom Margin in Pixel")]
        public int BottomMargin
        {
            get
            {
                return this.qrcode.BottomMargin;
            }
            set
            {
                // Like the other margins, this only updates the object that is drawn.
                this.qrcode.BottomMargin = value;
            }
        }
    }
}
