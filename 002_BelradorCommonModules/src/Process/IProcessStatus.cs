using System;

namespace Belrador.Common.Modules.Process
{
    /// <summary>
    /// The observable state of a process.
    /// </summary>
    public interface IProcessStatus
    {
        string Name { get; }

        string ProcessGroup { get; }

        string Status { get; }

        string Error { get; }

        TimeSpan Elapsed { get; }

        bool IsBusy { get; }

        /// <summary>
        /// True once the current step has been stopped by the Stop command.
        /// </summary>
        bool IsStopped { get; }
    }
}
