// Stand-in for Telerik.Reporting.InstanceReportSource (Telerik is not served by the package registry).
namespace Telerik.Reporting
{
    /// <summary>
    /// A report source holding a report instance, ReportDocument.
    /// </summary>
    public class InstanceReportSource : ReportSource
    {
        public Report ReportDocument { get; set; }

        internal override Report GetReport() => ReportDocument;
    }
}
