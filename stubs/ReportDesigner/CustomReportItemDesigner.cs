// Stand-in for the report designer host, which loads custom report items; it cannot run on
// these machines. It holds only the members that the designers in src/ use.
namespace Microsoft.ReportDesigner
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Base class of a custom report item's designer. The host places the item, lets the author
    /// edit its properties and paints it on the design surface.
    /// </summary>
    public class CustomReportItemDesigner
    {
        private readonly Dictionary<string, string> customProperties = new Dictionary<string, string>();

        /// <summary>
        /// The item's stored properties, which the report keeps.
        /// </summary>
        public Dictionary<string, string> CustomProperties
        {
            get
            {
                return this.customProperties;
            }
        }

        /// <summary>
        /// Called by the host when the item is newly placed.
        /// </summary>
        public virtual void InitializeNewComponent()
        {
        }

        /// <summary>
        /// Called by the host to draw the item on the design surface.
        /// </summary>
        public virtual void OnPaint(PaintEventArgs e)
        {
        }
    }
}
