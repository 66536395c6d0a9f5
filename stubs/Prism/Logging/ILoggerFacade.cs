// Stand-in for Prism (Prism.Logging.ILoggerFacade): not served by the package registry.
namespace Prism.Logging
{
    /// <summary>
    /// Writes a message to a log.
    /// </summary>
    public interface ILoggerFacade
    {
        void Log(string message);
    }
}
