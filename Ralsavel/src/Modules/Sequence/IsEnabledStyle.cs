/*
 * Chooses a grid row style from the bound item's state. The running checks come before the enabled
 * check, so a running row gets the running style even if it is disabled.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralsavel.Modules.Sequence
{
    public class IsEnabledStyle : StyleSelector
    {
        public Style IsEnabled { get; set; }
        public Style IsNotEnabled { get; set; }
        public Style IsRunning { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            SequenceItem sequenceItem = item as SequenceItem;

            // Anything that is not a SequenceItem, including null, gets the enabled style.
            if (sequenceItem == null)
                return IsEnabled;

            if (sequenceItem.Status == Belrador.Common.Modules.Sequence.Enums.SequenceStatus.Running
                || sequenceItem.Status == Belrador.Common.Modules.Sequence.Enums.SequenceStatus.SequenceItemRepeatRunning)
                return IsRunning;

            if (sequenceItem.IsEnabled)
                return IsEnabled;

            return IsNotEnabled;
        }
    }
}
