namespace Belrador.Common.Modules.HideBehavior
{
    /// <summary>
    /// How an aggregate monitor combines its children's IsHidden. Default (0, the field default)
    /// behaves as IfAnyTrueHide.
    /// </summary>
    public enum AggregateHideBehavior
    {
        Default = 0,
        IfAnyTrueHide,
        IfAllTrueHide
    }
}
