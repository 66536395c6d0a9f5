using Belrador.MVVM.Commands;

namespace Belrador.Common.Modules.Process.Commands
{
    /// <summary>
    /// The command that lets the user pick a file.
    /// </summary>
    public interface IFileSelectCommands
    {
        BelradorCommand FileSelectCommand { get; }
    }
}
