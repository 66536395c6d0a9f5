// Stand-in for Telerik.Reporting.ReportItemBase (Telerik is not served by the package registry).
using System.Collections.Generic;

namespace Telerik.Reporting
{
    /// <summary>
    /// An element of a report's layout; Items holds its child elements in the order they print.
    /// </summary>
    public abstract class ReportItemBase
    {
        public string Name { get; set; }

        public List<ReportItemBase> Items { get; } = new List<ReportItemBase>();
    }
}
