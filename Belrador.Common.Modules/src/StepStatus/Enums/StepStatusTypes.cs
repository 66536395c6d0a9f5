namespace Belrador.Common.Modules.StepStatus.Enums
{
    /// <summary>
    /// Progress of one step row. NotStarted (0) is the state of a row not yet reached.
    /// </summary>
    public enum StepStatusTypes
    {
        NotStarted = 0,
        Running,
        Finished
    }
}
