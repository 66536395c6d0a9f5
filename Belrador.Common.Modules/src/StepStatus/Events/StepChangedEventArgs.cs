using Belrador.Common.Modules.StepStatus.Enums;
using System;

namespace Belrador.Common.Modules.StepStatus.Events
{
    public class StepChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The id is the step's group id as text; it is matched against StepItem ids as text.
        /// </summary>
        public StepChangedEventArgs(string id, StepStatusTypes status = StepStatusTypes.Running)
        {
            Id = id;
            Status = status;
        }

        public string Id { get; }

        public StepStatusTypes Status { get; }
    }
}
