namespace Belrador.Instruments.AutoSamplers.Rotary.Enums
{
    /// <summary>
    /// Ports of the 16-port stream valve (value = port, Empty = no port). The backflush process
    /// takes the first 14 values, skips Empty and Sample, and flushes the back side only up to
    /// Bag: 12 front and 9 back ports. 14 and 15 carry nitrogen, 16 the internal standard.
    /// </summary>
    public enum E7016Positions
    {
        Empty = 0,
        Position1,
        Position2,
        Position3,
        Position4,
        Position5,
        Position6,
        Position7,
        Position8,
        Bag,
        Position10,
        Position11,
        Position12,
        Sample,
        Position14,
        Position15,
        Position16
    }
}
