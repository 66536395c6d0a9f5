namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// Reports whether a board is communicating.
    /// </summary>
    public interface ICommunication
    {
        bool IsCommunicating { get; }
    }
}
