namespace Belrador.SL2.Models.Base.Interfaces
{
    /// <summary>
    /// A component of a Unicard board: the board it sits on, its physical name, and a republish of its state.
    /// </summary>
    public interface IPhysicalComponent
    {
        byte BoardNumber { get; }

        string PhysicalComponentName { get; }

        /// <summary>
        /// Publishes the component's current state again.
        /// </summary>
        void Refresh();
    }
}
