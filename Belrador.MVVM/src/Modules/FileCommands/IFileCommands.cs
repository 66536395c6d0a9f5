using System.Windows.Input;

namespace Belrador.MVVM.Modules.FileCommands
{
    /// <summary>
    /// Commands that load a file into, and save a file from, a view model.
    /// </summary>
    public interface IFileCommands
    {
        ICommand LoadCommand { get; }

        ICommand SaveCommand { get; }
    }
}
