namespace Belrador.Common.Modules.Process
{
    /// <summary>
    /// A process that works on a file the user picks.
    /// </summary>
    public interface IFileSelectProcess : IProcessStatus
    {
        string DefaultFolderPath { get; }

        string Extension { get; }

        /// <summary>
        /// Display text for the selected file.
        /// </summary>
        string FileName { get; }

        /// <summary>
        /// Full path of the selected file; empty when the pick was cancelled.
        /// </summary>
        string SelectedFile { get; }

        string SelectedFileExt { get; }
    }
}
