namespace Belrador.Common.Modules.HideBehavior
{
    /// <summary>
    /// A monitor made of other monitors; being a monitor itself, aggregates can nest.
    /// </summary>
    public interface IAggregateHideBehaviorMonitor : IHideBehaviorMonitor
    {
    }
}
