using Belrador.Common.Modules.StepStatus.Enums;
using Prism.Mvvm;

namespace Belrador.Common.Modules.StepStatus.Models
{
    /// <summary>
    /// One row of the step list: its id, name and progress.
    /// </summary>
    public class StepItem : BindableBase
    {
        private StepStatusTypes _Status;

        public StepItem(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; }

        public string Name { get; }

        public StepStatusTypes Status
        {
            get { return _Status; }
            set { SetProperty(ref _Status, value); }
        }
    }
}
