namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    /// <summary>
    /// Valve outputs of Unicard 7; each property name is the component name.
    /// </summary>
    public interface I7032DValves
    {
        bool ThreeWayValve { get; }

        bool CryoValve { get; }

        bool PressurizeValve { get; }

        bool BackFlushControlValve { get; }

        bool TwoPositionA { get; }

        bool TwoPositionB { get; }

        bool GCSplitValve { get; }
    }
}
