// Stand-in for Telerik.Reporting.DetailSection (Telerik is not served by the package registry).
namespace Telerik.Reporting
{
    /// <summary>
    /// The section printed once per row of the report's data source: one line of its TextBoxes.
    /// </summary>
    public class DetailSection : ReportItemBase
    {
    }
}
