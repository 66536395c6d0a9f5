/*
 * Names eleven views as enum members, numbered from zero in the order declared.
 */
namespace Ralsavel.Infrastructure.Enums
{
    public enum Views
    {
        Backflush,
        Configuration,
        Diagnostics,
        Display,
        Method,
        Override,
        Pressurize,
        Sequence,
        Temperatures,
        UnicardCalibration,
        TwoWayRotaryValveCalibration
    }
}
