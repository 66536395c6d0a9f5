using Telerik.Reporting;

namespace Ralsavel.Controls
{
    /// <summary>
    /// The sequence report exported as PDF or XLS: one line per row of the sequence that is not
    /// deleted. The caller sets the "obj" parameter of objectDataSource1 to the sequence.
    /// </summary>
    public partial class SequenceReport : Report
    {
        public SequenceReport()
        {
            InitializeComponent();
        }
    }
}
