using System.Linq;
using System.Reflection;
using System.Text;
using Belrador.Common.Modules.Sequence.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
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
        [Theory]
        [InlineData("pdf")]
        [InlineData("xls")]
        public void Export_RendersEveryRowThatIsNotDeleted(string parameter)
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

            // As Save renders it before the dialog opens.
            var result = new ReportProcessor().RenderReport(parameter.ToUpper(), report, null);

            Assert.Equal(parameter, result.Extension);
            Assert.Matches("^[0-9]{12}$", result.DocumentName);
            var text = Encoding.UTF8.GetString(result.DocumentBytes);
            Assert.StartsWith(parameter == "pdf" ? "%PDF" : "\uFEFFName\tStatus\tMethod\tPosition", text);
            var lines = text.Split('\n').Where(q => q.Contains("Alpha.7032.Method")).ToList();
            Assert.Single(lines);
            Assert.Matches(parameter == "pdf" ? @"^\(1 +\S+ +Alpha\.7032\.Method +31 " : "^1\t\\S+\tAlpha\\.7032\\.Method\t31\t1\t", lines[0]);
            Assert.DoesNotContain("Removed", text);
            Assert.Equal(49, text.Split('\n').Count(q => parameter == "pdf" ? q.EndsWith(") Tj T*") : q.Length > 0) - 1);
        }
    }
}
