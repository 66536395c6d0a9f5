namespace Belrador.Common.Enums
{
    /// <summary>
    /// The gas chromatograph the inlet is attached to; the configuration defaults to Ice.
    /// </summary>
    public enum GCType
    {
        Ice
    }
}
