/*
 * Declares method, pressurize and process kinds; no member has an explicit value, so each takes
 * its declaration index from 0.
 */
namespace Ralsavel.Infrastructure.Enums
{
    public enum MethodTypes
    {
        MainMethod
    }

    public enum PressurizeTypes
    {
        None,
        Pressurize,
        Flush
    }

    internal enum ProcessTypes
    {
        Backflush,
        BakeOut,
        E7032Process,
        IdleSetpoints,
        Pressurize,
        Sequence
    }
}
