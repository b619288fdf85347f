// Stand-in for the report designer host's attributes; the host cannot run on these machines.
namespace Microsoft.ReportDesigner
{
    using System;

    /// <summary>
    /// Names the custom report item that a designer class serves; the host finds designers by it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CustomReportItemAttribute : Attribute
    {
        public CustomReportItemAttribute(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }
}

namespace Microsoft.ReportingServices.Interfaces
{
    using System;

    /// <summary>
    /// The name that the host shows for a custom report item.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class LocalizedNameAttribute : Attribute
    {
        public LocalizedNameAttribute(string name)
        {
        }
    }
}
