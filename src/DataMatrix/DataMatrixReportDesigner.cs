/*
 * Gives the report designer a Data Matrix barcode item whose settings are edited as properties and
 * kept as string custom properties. One DataMatrix object holds the live settings: each getter
 * reads it, each setter writes it and then copies the new value into CustomProperties through
 * SetCustomProperty, and OnPaint draws from the same object. InitializeNewComponent replaces that
 * object with a fresh one and writes every setting's default, so the stored strings start in step
 * with what is drawn.
 */
namespace BarcodeLib.Barcode.DataMatrix
{
    using Microsoft.ReportDesigner;
    using Microsoft.ReportingServices.Interfaces;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The CustomReportItem name ties this designer to the report item type of that name, and
    /// ToolboxBitmap looks up logo.bmp among the resources embedded beside this type.
    /// </summary>
    [LocalizedName("DataMatrixBarcodeControl"), CustomReportItem("DataMatrixBarcodeControl"), ToolboxBitmap(typeof(DataMatrixReportDesigner), "logo.bmp")]
    public class DataMatrixReportDesigner : CustomReportItemDesigner
    {
        /// <summary>
        /// Live barcode settings shared by every property and by OnPaint; it is also created here,
        /// so painting has an object even before InitializeNewComponent runs.
        /// </summary>
        private DataMatrix datamatrix = new DataMatrix();

		public override void InitializeNewComponent()
		{
			// A new instance comes first, so the defaults written below are those of the object
			// that is later drawn and edited.
			this.datamatrix = new DataMatrix();

			// Concatenating with an empty string turns a null Data into "", so the stored value is
			// never null.
			this.SetCustomProperty(base.CustomProperties, "Data", this.datamatrix.Data + "");
			// Binary data is kept as Base64 text; the three bytes {1, 2, 3} become "AQID".
			this.SetCustomProperty(base.CustomProperties, "BinaryData", System.Convert.ToBase64String(this.datamatrix.BinaryData));
			// Enum and bool settings are stored as their ToString text, that is, the member name
			// or "True"/"False".
			this.SetCustomProperty(base.CustomProperties, "Encoding", this.datamatrix.Encoding.ToString());
			this.SetCustomProperty(base.CustomProperties, "Format", this.datamatrix.Format.ToString());
			this.SetCustomProperty(base.CustomProperties, "ProcessTilde", this.datamatrix.ProcessTilde.ToString());

			// Sizes and margins are stored as decimal text; a ModuleSize of 5 becomes "5".
			this.SetCustomProperty(base.CustomProperties, "ModuleSize", this.datamatrix.ModuleSize.ToString());
			this.SetCustomProperty(base.CustomProperties, "LeftMargin", this.datamatrix.LeftMargin.ToString());
			this.SetCustomProperty(base.CustomProperties, "RightMargin", this.datamatrix.RightMargin.ToString());
			this.SetCustomProperty(base.CustomProperties, "TopMargin", this.datamatrix.TopMargin.ToString());
			this.SetCustomProperty(base.CustomProperties, "BottomMargin", this.datamatrix.BottomMargin.ToString());
		}

		/// <summary>
		/// Draws from the live DataMatrix object, so a change made by any setter shows on the next
		/// paint.
		/// </summary>
		public override void OnPaint(PaintEventArgs e)
		{
			this.datamatrix.drawBarcode(e.Graphics);
		}

        /// <summary>
        /// Adds the key if it is absent and otherwise overwrites it, so the same key can be written
        /// any number of times without Dictionary.Add throwing on a duplicate key.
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
        /// Each property below reads and writes the DataMatrix object; its getter never reads
        /// CustomProperties, and its setter mirrors the value there under the property's own name.
        /// </summary>
        [Description("Barcode Data to Encode"), Category("Compulsory")]
        public string Data
        {
            get
            {
                return this.datamatrix.Data;
            }
            set
            {
                this.datamatrix.Data = value;
                // Stores the value as read back from the object after the assignment, with null
                // stored as "".
                this.SetCustomProperty(base.CustomProperties, "Data", this.datamatrix.Data + "");
            }
        }

        [Description("Barcode Binary Data to Encode"), Category("Compulsory")]
        public byte[] BinaryData
        {
            get
            {
                return this.datamatrix.BinaryData;
            }
            set
            {
                this.datamatrix.BinaryData = value;
                // Stored as Base64 as at creation; a null is stored as an empty string.
                this.SetCustomProperty(base.CustomProperties, "BinaryData", System.Convert.ToBase64String(this.datamatrix.BinaryData ?? new byte[0]));
            }
        }

        [Category("Compulsory"), Description("Data Matrix Encoding type")]
        public DataMatrixEncoding Encoding
        {
            get
            {
                return this.datamatrix.Encoding;
            }
            set
            {
                this.datamatrix.Encoding = value;
                this.SetCustomProperty(base.CustomProperties, "Encoding", this.datamatrix.Encoding.ToString());
            }
        }

        [Description("Data Matrix Format"), Category("Compulsory")]
        public DataMatrixFormat Format
        {
            get
            {
                return this.datamatrix.Format;
            }
            set
            {
                this.datamatrix.Format = value;
                this.SetCustomProperty(base.CustomProperties, "Format", this.datamatrix.Format.ToString());
            }
        }

        [Category("Process Tilde"), Description("Support process tilde")]
        public bool ProcessTilde
        {
            get
            {
                return this.datamatrix.ProcessTilde;
            }
            set
            {
                this.datamatrix.ProcessTilde = value;
                this.SetCustomProperty(base.CustomProperties, "ProcessTilde", this.datamatrix.ProcessTilde.ToString());
            }
        }

        [Description("Bar cell width and height in Pixel."), Category("Barcode Size")]
        public int ModuleSize
        {
            get
            {
                return this.datamatrix.ModuleSize;
            }
            set
            {
                this.datamatrix.ModuleSize = value;
                this.SetCustomProperty(base.CustomProperties, "ModuleSize", this.datamatrix.ModuleSize.ToString());
            }
        }

        [Description("Left Margin in Pixel."), Category("Barcode Size")]
        public int LeftMargin
        {
            get
            {
                return this.datamatrix.LeftMargin;
            }
            set
            {
                this.datamatrix.LeftMargin = value;
                this.SetCustomProperty(base.CustomProperties, "LeftMargin", this.datamatrix.LeftMargin.ToString());
            }
        }

        [Description("Right Margin in Pixel."), Category("Barcode Size")]
        public int RightMargin
        {
            get
            {
                return this.datamatrix.RightMargin;
            }
            set
            {
                this.datamatrix.RightMargin = value;
                this.SetCustomProperty(base.CustomProperties, "RightMargin", this.datamatrix.RightMargin.ToString());
            }
        }

        [Category("Barcode Size"), Description("Top Margin in Pixel.")]
        public int TopMargin
        {
            get
            {
                return this.datamatrix.TopMargin;
            }
            set
            {
                this.datamatrix.TopMargin = value;
                this.SetCustomProperty(base.CustomProperties, "TopMargin", this.datamatrix.TopMargin.ToString());
            }
        }

        [Category("Barcode Size"), Description("Bottom Margin in Pixel.")]
        public int BottomMargin
        {
            get
            {
                return this.datamatrix.BottomMargin;
            }
            set
            {
                this.datamatrix.BottomMargin = value;
                this.SetCustomProperty(base.CustomProperties, "BottomMargin", this.datamatrix.BottomMargin.ToString());
            }
        }
    }
}
