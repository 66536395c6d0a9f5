/*
 * Exposes a single read-only communication flag for valve controllers.
 */
namespace Belrador.IMS.Valves
{
    public interface IValveController
    {
        bool IsCommunicating { get; }
    }
}
