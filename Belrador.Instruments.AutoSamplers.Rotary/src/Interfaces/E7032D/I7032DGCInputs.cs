namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    /// <summary>
    /// GC ready inputs, named as their Unicard 7 components.
    /// </summary>
    public interface I7032DGCInputs
    {
        bool IsGCReadyA { get; }

        bool IsGCReadyB { get; }
    }
}
