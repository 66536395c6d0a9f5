using Belrador.Common.Modules.Sequence.Enums;
using System;

namespace Belrador.Common.Modules.Sequence.Models
{
    /// <summary>
    /// One row of a sequence.
    /// </summary>
    public interface ISequenceItem
    {
        DateTime? EndTime { get; set; }

        string EndTimeString { get; }

        string Error { get; set; }

        string ID { get; set; }

        bool IsEnabled { get; set; }

        bool IsSelected { get; set; }

        string Name { get; set; }

        string Notes { get; set; }

        string SequenceID { get; set; }

        DateTime? StartTime { get; set; }

        string StartTimeString { get; }

        SequenceStatus Status { get; set; }

        string StatusString { get; }

        string TotalRunTime { get; }

        string Warnings { get; set; }
    }
}
