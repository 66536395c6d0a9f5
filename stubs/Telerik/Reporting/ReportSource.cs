// Stand-in for Telerik.Reporting.ReportSource (Telerik is not served by the package registry).
namespace Telerik.Reporting
{
    /// <summary>
    /// Where ReportProcessor gets the report it renders.
    /// </summary>
    public abstract class ReportSource
    {
        internal abstract Report GetReport();
    }
}
