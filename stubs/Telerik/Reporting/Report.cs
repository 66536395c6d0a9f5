// Stand-in for Telerik.Reporting.Report (Telerik is not served by the package registry).
namespace Telerik.Reporting
{
    /// <summary>
    /// A report: its sections (Items) printed over the rows of DataSource, an ObjectDataSource.
    /// DocumentName names the rendered document.
    /// </summary>
    public class Report : ReportItemBase
    {
        public string DocumentName { get; set; }

        public object DataSource { get; set; }
    }
}
