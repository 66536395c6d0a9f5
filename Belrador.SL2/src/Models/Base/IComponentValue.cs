using System.ComponentModel;

namespace Belrador.SL2.Models.Base
{
    /// <summary>
    /// A named value of a Unicard component; PropertyChanged is raised with "Value" when it changes.
    /// </summary>
    public interface IComponentValue<T> : INotifyPropertyChanged
    {
        string Name { get; }

        T Value { get; }
    }
}
