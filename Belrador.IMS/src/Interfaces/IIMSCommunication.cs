/*
 * Exposes only whether the device is communicating; IMSController implements it.
 */
namespace Belrador.IMS.Interfaces
{
    public interface IIMSCommunication
    {
        bool IsCommunicating { get; }
    }
}
