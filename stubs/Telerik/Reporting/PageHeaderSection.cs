// Stand-in for Telerik.Reporting.PageHeaderSection (Telerik is not served by the package registry).
namespace Telerik.Reporting
{
    /// <summary>
    /// A section printed once, before the rows: one line of its TextBoxes.
    /// </summary>
    public class PageHeaderSection : ReportItemBase
    {
    }
}
