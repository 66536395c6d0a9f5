// Stand-in for Telerik.Reporting.TextBox (Telerik is not served by the package registry).
namespace Telerik.Reporting
{
    /// <summary>
    /// One cell of a report line. Value is printed as it is, or, when it is an expression
    /// "= Fields.Name", as the Name property of the data row being printed.
    /// </summary>
    public class TextBox : ReportItemBase
    {
        public string Value { get; set; }
    }
}
