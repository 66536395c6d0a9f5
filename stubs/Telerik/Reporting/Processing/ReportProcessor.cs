// Stand-in for Telerik.Reporting.Processing.ReportProcessor (Telerik is not served by the package registry):
// a renderer that writes a report's lines as plain text in a one-font PDF or as tab-separated rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Telerik.Reporting.Processing
{
    /// <summary>
    /// Renders a report: each PageHeaderSection gives one line, the DetailSection one line per row of
    /// the report's data source, each line the values of the section's TextBoxes in order.
    /// </summary>
    public class ReportProcessor
    {
        private const int LinesPerPage = 45;

        /// <summary>
        /// Renders to "PDF" (Courier text pages, columns aligned) or "XLS" (UTF-8 tab-separated
        /// lines); any other format throws NotSupportedException. deviceInfo is not read.
        /// </summary>
        public RenderingResult RenderReport(string format, ReportSource reportSource, Hashtable deviceInfo)
        {
            Report report = reportSource.GetReport();
            List<string[]> lines = GetLines(report);
            switch (format)
            {
                case "PDF":
                    return new RenderingResult(report.DocumentName, "pdf", WritePdf(lines));
                case "XLS":
                    string text = string.Concat(lines.Select(line => string.Join("\t", line) + "\r\n"));
                    return new RenderingResult(report.DocumentName, "xls", Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes(text)).ToArray());
                default:
                    throw new NotSupportedException("Rendering format not supported: " + format);
            }
        }

        private static List<string[]> GetLines(Report report)
        {
            IEnumerable rows = ((ObjectDataSource)report.DataSource).GetRows();
            var lines = new List<string[]>();
            foreach (ReportItemBase section in report.Items)
            {
                var textBoxes = section.Items.OfType<TextBox>().ToList();
                if (textBoxes.Count == 0) continue;
                if (section is DetailSection)
                    lines.AddRange(rows.Cast<object>().Select(row => textBoxes.Select(t => Evaluate(t.Value, row)).ToArray()));
                else
                    lines.Add(textBoxes.Select(t => Evaluate(t.Value, null)).ToArray());
            }
            return lines;
        }

        /// <summary>
        /// A literal value as it is; "= Fields.Name" as the row's Name property (empty outside a row
        /// or when null). Other expressions are not supported.
        /// </summary>
        private static string Evaluate(string value, object row)
        {
            string text = value ?? string.Empty;
            if (text.StartsWith("="))
            {
                string expression = text.Substring(1).Trim();
                if (!expression.StartsWith("Fields."))
                    throw new NotSupportedException("Report expression not supported: " + value);
                string field = expression.Substring("Fields.".Length);
                PropertyInfo property = row?.GetType().GetProperty(field);
                if (row != null && property == null)
                    throw new MissingMemberException(row.GetType().FullName, field);
                text = row == null ? string.Empty : Convert.ToString(property.GetValue(row), CultureInfo.CurrentCulture) ?? string.Empty;
            }
            return text.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
        }

        /// <summary>
        /// A PDF 1.4 file of A4 landscape pages, LinesPerPage lines each, in Courier with the columns
        /// padded to one width; characters beyond Latin-1 print as '?'.
        /// </summary>
        private static byte[] WritePdf(List<string[]> lines)
        {
            int columns = lines.Count == 0 ? 0 : lines.Max(l => l.Length);
            int[] widths = Enumerable.Range(0, columns).Select(c => lines.Max(l => c < l.Length ? l[c].Length : 0)).ToArray();
            List<string> text = lines.Select(l => string.Join("  ", l.Select((cell, c) => cell.PadRight(widths[c]))).TrimEnd()).ToList();
            int pageCount = Math.Max(1, (text.Count + LinesPerPage - 1) / LinesPerPage);

            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", Enumerable.Range(0, pageCount).Select(p => (4 + 2 * p) + " 0 R")) + "] /Count " + pageCount + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding /WinAnsiEncoding >>"
            };
            for (int p = 0; p < pageCount; p++)
            {
                var content = new StringBuilder("BT /F1 9 Tf 11 TL 36 559 Td\n");
                foreach (string line in text.Skip(p * LinesPerPage).Take(LinesPerPage))
                    content.Append('(').Append(EscapePdf(line)).Append(") Tj T*\n");
                content.Append("ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 842 595] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * p) + " 0 R >>");
                objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
            }

            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            // Every character is below 256 here, so one character is one byte and the offsets hold.
            return pdf.ToString().Select(c => (byte)c).ToArray();
        }

        private static string EscapePdf(string line)
        {
            return new string(line.Select(c => c > 255 ? '?' : c).ToArray()).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        }
    }
}
