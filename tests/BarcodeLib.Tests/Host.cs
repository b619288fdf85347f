namespace BarcodeLib.Tests
{
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.ReportDesigner;
    using ZXing;

    /// <summary>
    /// Drives a designer as the report designer does, and reads back what it painted.
    /// </summary>
    internal static class Host
    {
        internal static T Place<T>() where T : CustomReportItemDesigner, new()
        {
            var designer = new T();
            designer.InitializeNewComponent();
            return designer;
        }

        /// <summary>
        /// Paints the item on a white 800 x 800 surface.
        /// </summary>
        internal static Bitmap Paint(CustomReportItemDesigner designer)
        {
            var bitmap = new Bitmap(800, 800);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                designer.OnPaint(new PaintEventArgs(graphics, new Rectangle(0, 0, 800, 800)));
            }

            return bitmap;
        }

        internal static Result Decode(Bitmap bitmap, BarcodeFormat format)
        {
            var reader = new BarcodeReader();
            reader.Options.PureBarcode = true;
            reader.Options.PossibleFormats = new[] { format };
            return reader.Decode(bitmap);
        }

        /// <summary>
        /// The dark pixels' bounding box, in cells of the given size; empty when nothing is dark.
        /// </summary>
        internal static Rectangle Cells(Bitmap bitmap, int cellWidth, int cellHeight)
        {
            int left = bitmap.Width, top = bitmap.Height, right = -1, bottom = -1;
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    if (bitmap.GetPixel(x, y).R < 128)
                    {
                        left = x < left ? x : left;
                        top = y < top ? y : top;
                        right = x > right ? x : right;
                        bottom = y > bottom ? y : bottom;
                    }
                }
            }

            return right < 0 ? Rectangle.Empty : new Rectangle(left / cellWidth, top / cellHeight, (right + 1 - left) / cellWidth, (bottom + 1 - top) / cellHeight);
        }
    }
}
