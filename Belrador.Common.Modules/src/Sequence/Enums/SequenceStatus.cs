namespace Belrador.Common.Modules.Sequence.Enums
{
    /// <summary>
    /// Status of a sequence row. The grid sets Queued, Repeat and Running while the run reads the
    /// SequenceItem names, so each pair is one value and every comparison agrees.
    /// SequenceItemRepeatRunning stays distinct from Running, so a repeat row returns to the queue
    /// after its run instead of being marked completed.
    /// </summary>
    public enum SequenceStatus
    {
        Blank = 0,
        Queued = 1,
        SequenceItemQueued = Queued,
        Repeat = 2,
        SequenceItemRepeatQueued = Repeat,
        Running = 3,
        SequenceItemRunning = Running,
        SequenceItemRepeatRunning = 4,
        SequenceItemCompleted = 5,
        SequenceItemCancelled = 6,
        SequenceItemHasError = 7,
        Deleted = 8
    }
}
