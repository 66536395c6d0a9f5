using System;

namespace Belrador.Common.Modules.Process
{
    /// <summary>
    /// Publishes the status, error and elapsed time of one process under its name and group. A
    /// process and every step it runs share one publisher, so steps report as their process.
    /// </summary>
    public interface IProcessStatusPublisher
    {
        string Name { get; }

        string ProcessGroup { get; }

        /// <summary>
        /// The last published status text.
        /// </summary>
        string Status { get; }

        /// <summary>
        /// The last published error text; empty when there is none.
        /// </summary>
        string Error { get; }

        /// <summary>
        /// The last published elapsed time.
        /// </summary>
        TimeSpan Elapsed { get; }

        void SetStatus(string value);

        void ClearStatus();

        void SetError(string value);

        void ClearError();

        void SetElapsed(TimeSpan value);

        /// <summary>
        /// Resets status, error and elapsed time and publishes the cleared state.
        /// </summary>
        void ClearAll();
    }
}
