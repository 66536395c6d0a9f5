/*
 * Exposes read-only bake-out and idle values for heater, valve plate and transfer line, plus a
 * bake-out timeout.
 */
namespace Ralsavel.Modules.Temperatures
{
    internal interface ITemperaturesModel
    {
        double BakeOutTimeOut { get; }

        double IdleMiniCanHeater { get; }
        double BakeOutRotaryValvePlate { get; }
        double IdleRotaryValvePlate { get; }
        double BakeOutTransferLine { get; }
        double IdleTransferLine { get; }
    }
}
