using System;

namespace Belrador.Common.Modules.Process.Steps.Base
{
    /// <summary>
    /// What a running step shows of itself: its ids, description, whether it failed and how long
    /// it has run. TimerBase implements it.
    /// </summary>
    public interface IStep
    {
        string UniqueId { get; }

        /// <summary>
        /// The id its step status events are keyed by.
        /// </summary>
        string GroupId { get; }

        string Description { get; }

        bool IsErrored { get; }

        TimeSpan Elapsed { get; }
    }
}
