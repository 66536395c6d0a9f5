namespace Belrador.Common.Enums
{
    /// <summary>
    /// Polarity of the GC-ready contact: whether the contact reads open or closed when the GC is ready.
    /// </summary>
    public enum ContactType
    {
        IsOpenWhenGCIsReady,
        IsClosedWhenGCIsReady
    }
}
