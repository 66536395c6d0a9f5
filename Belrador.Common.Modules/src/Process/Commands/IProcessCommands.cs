/*
 * Groups the four process commands with two calls that disable or enable all of them at once.
 */
using Belrador.MVVM.Commands;

namespace Belrador.Common.Modules.Process.Commands
{
    /// <summary>
    /// The commands of a runnable process.
    /// </summary>
    public interface IProcessCommands
    {
        BelradorCommand StartCommand { get; }

        BelradorCommand StopCommand { get; }

        BelradorCommand SkipCommand { get; }

        BelradorCommand ContinueCommand { get; }

        void DisableAllCommands();

        void EnableAllCommands();
    }
}
