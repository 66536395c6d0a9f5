using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Xunit;

namespace Ralsavel.Tests.Telerik
{
    public class ReportProcessorTests
    {
        public class Row
        {
            public string Name { get; set; }
            public int Amount { get; set; }
        }

        public class RowSource
        {
            public List<Row> GetRows(List<Row> obj) => obj.Where(r => r.Amount > 0).ToList();
        }

        /// <summary>
        /// Built the way a designer-made report is: a header line and one detail line per row of an
        /// ObjectDataSource that takes the rows through its "obj" parameter.
        /// </summary>
        private class RowsReport : Report
        {
            internal ObjectDataSource objectDataSource1 = new ObjectDataSource { DataSource = typeof(RowSource), DataMember = "GetRows" };

            public RowsReport()
            {
                objectDataSource1.Parameters.Add(new ObjectDataSourceParameter("obj", typeof(List<Row>), null));
                var header = new PageHeaderSection();
                header.Items.AddRange(new ReportItemBase[] { new TextBox { Value = "Name" }, new TextBox { Value = "Amount" } });
                var detail = new DetailSection();
                detail.Items.AddRange(new ReportItemBase[] { new TextBox { Value = "= Fields.Name" }, new TextBox { Value = "=Fields.Amount" } });
                Items.AddRange(new ReportItemBase[] { header, detail });
                DataSource = objectDataSource1;
            }
        }

        [Theory]
        [InlineData("PDF", "pdf", "%PDF-1.4", "(Name      Amount) Tj", "(Vial \\(A\\)  3) Tj", "(Vial B    12) Tj")]
        [InlineData("XLS", "xls", "\uFEFF", "Name\tAmount\r\n", "Vial (A)\t3\r\n", "Vial B\t12\r\n")]
        public void RenderReport_WritesTheHeaderAndEachRowOfTheDataSource(string format, string extension, string start, string header, string row1, string row2)
        {
            var report = new RowsReport { DocumentName = "202601011200" };
            report.objectDataSource1.Parameters["obj"].Value = new List<Row>
            {
                new Row { Name = "Vial (A)", Amount = 3 },
                new Row { Name = "Skipped", Amount = 0 },
                new Row { Name = "Vial B", Amount = 12 }
            };

            RenderingResult result = new ReportProcessor().RenderReport(format, new InstanceReportSource { ReportDocument = report }, null);

            string text = Encoding.UTF8.GetString(result.DocumentBytes);
            Assert.Equal("202601011200", result.DocumentName);
            Assert.Equal(extension, result.Extension);
            Assert.StartsWith(start, text);
            Assert.Contains(header, text);
            Assert.True(text.IndexOf(row1) > text.IndexOf(header) && text.IndexOf(row2) > text.IndexOf(row1));
            Assert.DoesNotContain("Skipped", text);
        }
    }
}
