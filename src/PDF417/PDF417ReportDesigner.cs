/*
 * Gives the report designer a PDF417 barcode item whose settings are edited as properties and kept
 * as string custom properties. A single PDF417 object holds the live settings: getters read it,
 * setters write it and then copy the value into CustomProperties under the same name, and OnPaint
 * draws from it. InitializeNewComponent swaps in a fresh object and writes all fourteen settings,
 * so the stored strings match what is drawn from the start.
 */
namespace BarcodeLib.Barcode.PDF417
{
    using Microsoft.ReportDesigner;
    using Microsoft.ReportingServices.Interfaces;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The CustomReportItem name links this designer to the PDF417BarcodeControl item type, and the
    /// ToolboxBitmap attribute takes logo.bmp from the resources embedded beside this type.
    /// </summary>
    [LocalizedName("PDF417BarcodeControl"), CustomReportItem("PDF417BarcodeControl"), ToolboxBitmap(typeof(PDF417ReportDesigner), "logo.bmp")]
    public class PDF417ReportDesigner : CustomReportItemDesigner
    {
        /// <summary>
        /// Live PDF417 settings read by every getter and by OnPaint; it is created here as well, so
        /// a paint before InitializeNewComponent has an object to draw.
        /// </summary>
        private PDF417 pdf417 = new PDF417();

		public override void InitializeNewComponent()
		{
			// The instance is created before any defaults are read, so the stored strings and the
			// drawn barcode come from the same object.
			this.pdf417 = new PDF417();
			// Appending "" stores a null Data as an empty string rather than as a null value.
			this.SetCustomProperty(base.CustomProperties, "Data", this.pdf417.Data + "");
			// Stores the binary data as Base64 text: five bytes give 8 characters, because each
			// group of up to 3 bytes becomes 4 characters, with the last group padded.
			this.SetCustomProperty(base.CustomProperties, "BinaryData", System.Convert.ToBase64String(this.pdf417.BinaryData));
			// Mode and ECL are stored as enum member names; Compact and ProcessTilde are stored as
			// "True" or "False".
			this.SetCustomProperty(base.CustomProperties, "Mode", this.pdf417.Mode.ToString());
			this.SetCustomProperty(base.CustomProperties, "ECL", this.pdf417.ECL.ToString());
			this.SetCustomProperty(base.CustomProperties, "Compact", this.pdf417.Compact.ToString());
			this.SetCustomProperty(base.CustomProperties, "ProcessTilde", this.pdf417.ProcessTilde.ToString());
			// Size values are stored as decimal text; a BarWidth of 3 and a BarRatio of 4 become
			// "3" and "4".
			this.SetCustomProperty(base.CustomProperties, "BarWidth", this.pdf417.BarWidth.ToString());
			this.SetCustomProperty(base.CustomProperties, "BarRatio", this.pdf417.BarRatio.ToString());
			this.SetCustomProperty(base.CustomProperties, "Rows", this.pdf417.Rows.ToString());
			this.SetCustomProperty(base.CustomProperties, "Columns", this.pdf417.Columns.ToString());
			this.SetCustomProperty(base.CustomProperties, "LeftMargin", this.pdf417.LeftMargin.ToString());
			this.SetCustomProperty(base.CustomProperties, "RightMargin", this.pdf417.RightMargin.ToString());
			this.SetCustomProperty(base.CustomProperties, "TopMargin", this.pdf417.TopMargin.ToString());
			this.SetCustomProperty(base.CustomProperties, "BottomMargin", this.pdf417.BottomMargin.ToString());
		}

		/// <summary>
		/// Paints from the live object, so a change made by any setter is drawn on the next paint.
		/// </summary>
		public override void OnPaint(PaintEventArgs e)
		{
			this.pdf417.drawBarcode(e.Graphics);
		}

        /// <summary>
        /// Add-or-replace write: a key that is already present is overwritten in place instead of
        /// Dictionary.Add throwing for a duplicate key.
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
        /// Every property follows one pattern: the getter returns the PDF417 value, never the
        /// CustomProperties string, and the setter writes the object first and then stores the
        /// value it reads back.
        /// </summary>
        [Category("Compulsory"), Description("Barcode Data to Encode")]
        public string Data
        {
            get
            {
                return this.pdf417.Data;
            }
            set
            {
                this.pdf417.Data = value;
                // Reads Data back from the object after the assignment, so the stored text is what
                // the object holds, with null stored as "".
                this.SetCustomProperty(base.CustomProperties, "Data", this.pdf417.Data + "");
            }
        }

        [Category("Compulsory"), Description("Barcode Binary Data to Encode")]
        public byte[] BinaryData
        {
            get
            {
                return this.pdf417.BinaryData;
            }
            set
            {
                this.pdf417.BinaryData = value;
                // Stored as Base64 as at creation; a null is stored as an empty string.
                this.SetCustomProperty(base.CustomProperties, "BinaryData", System.Convert.ToBase64String(this.pdf417.BinaryData ?? new byte[0]));
            }
        }

        [Category("Compulsory"), Description("PDF417 Compaction Mode")]
        public CompactionMode Mode
        {
            get
            {
                return this.pdf417.Mode;
            }
            set
            {
                this.pdf417.Mode = value;
                // Stored in the same member-name form that InitializeNewComponent wrote, so the
                // existing entry is replaced rather than a second one added.
                this.SetCustomProperty(base.CustomProperties, "Mode", this.pdf417.Mode.ToString());
            }
        }

        [Description("PDF417 Error Correction Level"), Category("Compulsory")]
        public ErrorCorrectionLevel ECL
        {
            get
            {
                return this.pdf417.ECL;
            }
            set
            {
                this.pdf417.ECL = value;
                this.SetCustomProperty(base.CustomProperties, "ECL", this.pdf417.ECL.ToString());
            }
        }

        [Category("Compulsory"), Description("PDF417 is Compact PDF417, default is false. Compact PDF417 may be used where space considerations are a primary concern and symbol damage is unlikely.")]
        public bool Compact
        {
            get
            {
                return this.pdf417.Compact;
            }
            set
            {
                this.pdf417.Compact = value;
                this.SetCustomProperty(base.CustomProperties, "Compact", this.pdf417.Compact.ToString());
            }
        }

        [Category("Process Tilde"), Description("Support process tilde")]
        public bool ProcessTilde
        {
            get
            {
                return this.pdf417.ProcessTilde;
            }
            set
            {
                this.pdf417.ProcessTilde = value;
                this.SetCustomProperty(base.CustomProperties, "ProcessTilde", this.pdf417.ProcessTilde.ToString());
            }
        }

        [Category("Barcode Size"), Description("Bar cell width in Pixel.")]
        public int BarWidth
        {
            get
            {
                return this.pdf417.BarWidth;
            }
            set
            {
                this.pdf417.BarWidth = value;
                this.SetCustomProperty(base.CustomProperties, "BarWidth", this.pdf417.BarWidth.ToString());
            }
        }

        [Category("Barcode Size"), Description("Bar cell height vs width ratio  in int.")]
        public int BarRatio
        {
            get
            {
                return this.pdf417.BarRatio;
            }
            set
            {
                this.pdf417.BarRatio = value;
                this.SetCustomProperty(base.CustomProperties, "BarRatio", this.pdf417.BarRatio.ToString());
            }
        }

        [Category("Barcode Size"), Description("row number")]
        public int Rows
        {
            get
            {
                return this.pdf417.Rows;
            }
            set
            {
                // No range check is made in this setter; whatever value PDF417 holds after the
                // assignment is what gets stored.
                this.pdf417.Rows = value;
                this.SetCustomProperty(base.CustomProperties, "Rows", this.pdf417.Rows.ToString());
            }
        }

        [Category("Barcode Size"), Description("column number")]
        public int Columns
        {
            get
            {
                return this.pdf417.Columns;
            }
            set
            {
                this.pdf417.Columns = value;
                this.SetCustomProperty(base.CustomProperties, "Columns", this.pdf417.Columns.ToString());
            }
        }

        [Category("Barcode Size"), Description("Left Margin in Pixel.")]
        public int LeftMargin
        {
            get
            {
                return this.pdf417.LeftMargin;
            }
            set
            {
                this.pdf417.LeftMargin = value;
                this.SetCustomProperty(base.CustomProperties, "LeftMargin", this.pdf417.LeftMargin.ToString());
            }
        }

        [Description("Right Margin in Pixel."), Category("Barcode Size")]
        public int RightMargin
        {
            get
            {
                return this.pdf417.RightMargin;
            }
            set
            {
                this.pdf417.RightMargin = value;
                this.SetCustomProperty(base.CustomProperties, "RightMargin", this.pdf417.RightMargin.ToString());
            }
        }

        [Category("Barcode Size"), Description("Top Margin in Pixel.")]
        public int TopMargin
        {
            get
            {
                return this.pdf417.TopMargin;
            }
            set
            {
                this.pdf417.TopMargin = value;
                this.SetCustomProperty(base.CustomProperties, "TopMargin", this.pdf417.TopMargin.ToString());
            }
        }

        [Description("Bottom Margin in Pixel."), Category("Barcode Size")]
        public int BottomMargin
        {
            get
            {
                return this.pdf417.BottomMargin;
            }
            set
            {
                // As in each size setter, the string is read back from the object after the
                // assignment rather than taken from value.
                this.pdf417.BottomMargin = value;
                this.SetCustomProperty(base.CustomProperties, "BottomMargin", this.pdf417.BottomMargin.ToString());
            }
        }
    }
}
