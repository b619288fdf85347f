namespace ReportHost
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Linq;
    using System.Windows.Forms;
    using BarcodeLib.Barcode.QRCode;
    using Microsoft.ReportDesigner;

    /// <summary>
    /// Does the report designer's part with one custom report item: places it, sets its
    /// properties as the property grid does, paints it and prints what the report keeps.
    /// Usage: ReportHost.exe ITEM OUT.png [Property=Value ...]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Type type = typeof(QRCodeReportDesigner).Assembly.GetTypes().FirstOrDefault(t => t.GetCustomAttributes(typeof(CustomReportItemAttribute), false).Cast<CustomReportItemAttribute>().Any(a => a.Name == args[0]));
            if (type == null)
            {
                Console.WriteLine("Unknown report item: " + args[0]);
                return 1;
            }

            var designer = (CustomReportItemDesigner)Activator.CreateInstance(type);
            designer.InitializeNewComponent();
            foreach (string[] setting in args.Skip(2).Select(a => a.Split(new[] { '=' }, 2)))
            {
                PropertyDescriptor property = TypeDescriptor.GetProperties(designer)[setting[0]];
                if (property == null || setting.Length < 2)
                {
                    Console.WriteLine("Unknown property: " + setting[0]);
                    return 1;
                }

                // The property grid edits a byte[] as bytes; here it is given as Base64.
                property.SetValue(designer, property.PropertyType == typeof(byte[]) ? Convert.FromBase64String(setting[1]) : property.Converter.ConvertFromInvariantString(setting[1]));
            }

            using (var bitmap = new Bitmap(800, 800))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                designer.OnPaint(new PaintEventArgs(graphics, new Rectangle(0, 0, 800, 800)));
                bitmap.Save(args[1], ImageFormat.Png);
            }

            foreach (var property in designer.CustomProperties)
            {
                Console.WriteLine(property.Key + "=" + property.Value);
            }

            return 0;
        }
    }
}
