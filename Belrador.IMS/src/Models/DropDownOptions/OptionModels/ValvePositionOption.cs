/*
 * Wraps a common valve position as a drop-down option, labelled either by the position's own
 * display name or by the given text.
 */
using Belrador.IMS.Enums;
using Belrador.IMS.Models.DropDownOptions.OptionModels.Base;

namespace Belrador.IMS.Models.DropDownOptions.OptionModels
{
    public class ValvePositionOption : OptionModelBase<CommonValvePosition>
    {
        public ValvePositionOption()
        { }

        public ValvePositionOption(CommonValvePosition position) : base(position.GetDisplayName(), position)
        { }

        public ValvePositionOption(CommonValvePosition position, string displayName) : base(displayName, position)
        { }
    }
}
