/*
 * Declares read-only method settings: durations for flushing, transfer, injection and inlet flush,
 * several temperatures, and a cryofocuser flag. Being internal, it is visible only inside this
 * assembly.
 */
namespace Ralsavel.Modules.Method
{
    internal interface IMethodModel
    {
        double IntStdFlushDuration { get; }
        double IntStdTransferDuration { get; }
        double SampleFlushDuration { get; }
        double SampleTransferDuration { get; }
        double InjectionDuration { get; }
        double InletFlushDuration { get; }
        bool IsUseCryofocuser { get; }
        double FocusingTemperature { get; }
        double DesorptionTemperature { get; }
        double SampleTemperature { get; }
        double ValvesTemperature { get; }
        double GCTransferLineTemperature { get; }
    }
}
