// Stand-in for Telerik.Reporting.Processing.RenderingResult (Telerik is not served by the package registry).
namespace Telerik.Reporting.Processing
{
    /// <summary>
    /// A rendered document: its bytes, the report's DocumentName and the file extension of the format.
    /// </summary>
    public class RenderingResult
    {
        internal RenderingResult(string documentName, string extension, byte[] documentBytes)
        {
            DocumentName = documentName;
            Extension = extension;
            DocumentBytes = documentBytes;
        }

        public string DocumentName { get; }

        public string Extension { get; }

        public byte[] DocumentBytes { get; }
    }
}
