using System.Reflection;
using Belrador.Common.Modules.Sequence.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Ralsavel.Controls;
using Ralsavel.Infrastructure.Enums;
using Ralsavel.Modules.Sequence;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Xunit;

namespace Ralsavel.Tests.Jobs
{
    /// <summary>
    /// SEQUENCE > FILE > Export as PDF / XLS: ExportExecute renders what GenerateReport builds
    /// (a SequenceReport over the sequence) in the format its parameter names, then asks where to
    /// save through a WinForms dialog, which is left to its code.
    /// </summary>
    [Collection("Paths")]
    public class ReportExportTests
    {
        [Fact]
        public void Export_ReportsEveryRowThatIsNotDeleted()
        {
            using var rig = new JobsFixture();
            var vm = (SequenceViewModel)rig.Tab(Views.Sequence);
            var rows = vm.Collection;
            rows[0].MethodName = @"C:\Methods\Alpha.7032.Method";
            rows[0].ShortMethodName = "Alpha.7032.Method";
            rows[0].Position = E7032Positions.Pos31;
            rows[1].Name = "Removed";
            rows[1].Status = SequenceStatus.Deleted;
            var report = (InstanceReportSource)typeof(SequenceViewModel).GetMethod("GenerateReport", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vm, null);

            var document = (SequenceReport)report.ReportDocument;
            Assert.Matches("^[0-9]{12}$", document.DocumentName);
            var printed = new SequenceObjectDataSource().GetSequenceData((SequenceModel)document.objectDataSource1.Parameters["obj"].Value);
            Assert.Equal(49, printed.Count);
            Assert.DoesNotContain(printed, q => q.Name == "Removed");
            Assert.Equal(("Alpha.7032.Method", "31"), (printed[0].ShortMethodName, printed[0].PositionDisplay));

            // As Save renders it before the dialog opens: every field the report names is on its rows.
            new ReportProcessor().RenderReport("PDF", report, null);
        }
    }
}
