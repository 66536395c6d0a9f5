namespace Belrador.IMS.Valves
{
    /// <summary>
    /// Unknown is 0 so an unset type is never taken as a real controller.
    /// </summary>
    public enum ValveControllerType
    {
        Unknown = 0,
        EightPort,
        SixteenPort,
        TwoWayEightPort,
        TwoWayTenPort,
        TwoWaySixteenPort
    }
}
