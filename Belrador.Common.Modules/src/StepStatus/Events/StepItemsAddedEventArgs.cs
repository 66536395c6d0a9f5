using Belrador.Common.Modules.StepStatus.Models;
using System;
using System.Collections.Generic;

namespace Belrador.Common.Modules.StepStatus.Events
{
    public class StepItemsAddedEventArgs : EventArgs
    {
        /// <summary>
        /// The process name and group say who sent the list; they are null when the list is not
        /// tied to a process.
        /// </summary>
        public StepItemsAddedEventArgs(IEnumerable<StepItem> stepItems, int columnIndex = 0, string processName = null, string processGroup = null)
        {
            StepItems = stepItems;
            ColumnIndex = columnIndex;
            ProcessName = processName;
            ProcessGroup = processGroup;
        }

        public IEnumerable<StepItem> StepItems { get; }

        public int ColumnIndex { get; }

        public string ProcessName { get; }

        public string ProcessGroup { get; }
    }
}
