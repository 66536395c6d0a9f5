using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Prism.Events;
using System.Windows.Input;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Button.Navigation
{
    /// <summary>
    /// A left nav entry that executes a command with its parameter: a single-line, multi-line
    /// or sub command.
    /// </summary>
    public class LeftNavCommandButton : LeftNavBarItemBase
    {
        #region Constructors

        public LeftNavCommandButton(IEventAggregator eventAggregator, ILeftNavBarItemParameters parameters, ICommand command, object commandParameter, string headerLine2, bool isEmphasized)
            : base(eventAggregator, parameters)
        {
            Command = command;
            CommandParameter = commandParameter;
            HeaderLine2 = headerLine2;
            IsEmphasized = isEmphasized;
        }

        #endregion

        #region Properties

        public ICommand Command { get; }

        public object CommandParameter { get; }

        public string HeaderLine2 { get; }

        /// <summary>
        /// Marks a command that stands out from the others, such as the second STOP.
        /// </summary>
        public bool IsEmphasized { get; }

        #endregion
    }
}
