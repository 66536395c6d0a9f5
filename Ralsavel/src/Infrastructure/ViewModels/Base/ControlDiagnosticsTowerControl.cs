namespace Ralsavel.Infrastructure.ViewModels.Base
{
    /// <summary>
    /// The valve a manual diagnostics jog moves. The jog commands take the number as their
    /// parameter (0 the stream tower, 1 the two-way valve).
    /// </summary>
    public enum ControlDiagnosticsTowerControl
    {
        GlassBasePosition = 0,
        TwoWayValve = 1
    }
}
