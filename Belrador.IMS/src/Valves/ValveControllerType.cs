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
        TwoWaySixteenPort,
        MX,
        // One valve can be named by the configuration, the display and the calibration: the
        // names below are aliases, so each comparison sees the value the user picked.
        None = Unknown,
        NotConfigured = Unknown,
        HighFlow8Port = TwoWayEightPort,
        EightPortLoopValve = TwoWayEightPort,
        TenPort = TwoWayTenPort,
        TenPortLoopValve = TwoWayTenPort
    }
}
