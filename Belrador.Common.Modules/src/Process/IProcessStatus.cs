namespace Belrador.Common.Modules.Process
{
    /// <summary>
    /// The observable state of a process.
    /// </summary>
    public interface IProcessStatus
    {
    }
}
